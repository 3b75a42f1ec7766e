using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

// DESC=Contains various functions for easy data storing.
public class Utilities : MonoBehaviour
{
    public static void SaveObj(string named, object obj)
    {
        SaveXML(named, obj);
	}

	// Use this to load public static object LoadObj("named")
	public static object LoadObj(string named)
	{
		string filePath = Application.dataPath;

		return LoadXML(File.ReadAllText(Path.GetFullPath(Path.Combine(filePath, @"..\")) + named));
    }

	public static bool FileExists(string named)
	{
		string filePath = Application.dataPath; // your_project_directory/Assets 

		// Resolves the name against the folder one level above the data path.
		string path = Path.GetFullPath(Path.Combine(filePath, @"..\")) + named;

		return File.Exists(path);
	}

    //This is the function to save the XML file by specifying the path
    public static void SaveXML(string path, object obj)
    {
        // The object's own type is named to the serializer, so that a class of the game's saves too.
        XmlSerializer serializer = new XmlSerializer(typeof(object), new[] { obj.GetType() });

        // Write the XML file
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, obj);
        }
    }

	//This is the function to load an object from XML text
	public static object LoadXML(string allText)
	{

		XmlSerializer serializer = new XmlSerializer(typeof(object));

		// Read the XML text
		using (Stream stream = GenerateStreamFromString(allText))
		using (XmlReader reader = CreateSafeReader(stream))
		{
			return serializer.Deserialize(reader);
		}
	}

	static XmlReader CreateSafeReader(Stream stream)
	{
		XmlReaderSettings settings = new XmlReaderSettings();
		// A null resolver stops the reader from fetching external DTDs or entities.
		settings.XmlResolver = null;
		return XmlReader.Create(stream, settings);
	}

	public static Stream GenerateStreamFromString(string s)
	{
		MemoryStream stream = new MemoryStream();
		StreamWriter writer = new StreamWriter(stream);
		writer.Write(s);
		writer.Flush();
		// Rewinds the stream so the reader starts at the first byte written.
		stream.Position = 0;
		return stream;
	}

	//This is the function to save the XML file by specifying the path
	public static void SaveXMLUserSave(string path, UserSave obj)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(UserSave));

		// Write the XML file
		using (FileStream stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, obj);
		}
	}

	//This is the function to load a UserSave from XML text
	public static UserSave LoadXMLUserSave(string allText)
	{

		XmlSerializer serializer = new XmlSerializer(typeof(UserSave));

		// Read the XML text
		using (Stream stream = GenerateStreamFromString(allText))
		using (XmlReader reader = CreateSafeReader(stream))
		{
			// Malformed XML makes Deserialize throw instead of returning null.
			return serializer.Deserialize(reader) as UserSave;
		}
	}


}
