/*
 * Orders library entries by their tag strings, treating null as smaller and throwing
 * ArgumentException for objects of any other type.
 */
using System;
using UnityEngine;
[Serializable]
public class LibraryObject : IComparable{
    public GameObject part;
	public string tag;
	public int whenUsed = 0;
	public int ID = 0;
	public int CompareTo(object obj) {
        if (obj == null) return 1;
     
        LibraryObject otherLibraryObject = obj as LibraryObject;
        if (otherLibraryObject != null)
            return this.tag.CompareTo(otherLibraryObject.tag);
        else
            throw new ArgumentException("Object is not a Temperature");
     }
}
