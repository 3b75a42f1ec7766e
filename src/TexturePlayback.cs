/*
 * Plays a movie through native plugin functions into a Texture2D given to the object's Renderer
 * material, or else its GUITexture. Start builds the texture and can call mPlay, which loads the
 * movie against the texture's instance ID and starts the MovieUpdate coroutine. That coroutine
 * pushes frames until the movie reports done, then mEnd stops it and, when looping, calls mPlay
 * again. Native resources are released on quit.
 */
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;

public class TexturePlayback : MonoBehaviour {
    [DllImport ("UnityQTPlayback")]
    private static extern int SetMovie (string moviePath, int width, int height, int textureID);
    [DllImport ("UnityQTPlayback")]
    private static extern void UpdateTexture (int textureID);
    [DllImport ("UnityQTPlayback")]
    private static extern void DisposeResources ();
    [DllImport ("UnityQTPlayback")]
    private static extern void StartMoviePlaying ();
    [DllImport ("UnityQTPlayback")]
    private static extern void StopMoviePlaying ();
    [DllImport ("UnityQTPlayback")]
    private static extern bool IsMovieDonePlaying ();


public int width = 512;
public int height = 512;
public float PlayAtFramerate = 25.0f;
public string myMovie = "SomeMovie.mov";
/// <summary>
/// Seconds between texture updates, set from PlayAtFramerate at start.
/// </summary>
float MovieFramerate = 0.03f;
public bool PlayLoop;
public bool PlayAtStart;
private int LoopCounter;
private Texture2D m_Texture;
  
  void OnApplicationQuit () {
        DisposeResources ();
        Debug.Log("Exiting, disposed QT stuff");
    }
  
void Start ()
{
    // A rate of 25 gives 0.04 seconds per update; a rate of zero gives infinity.
    MovieFramerate = 1.0f / PlayAtFramerate;
    m_Texture = new Texture2D (width, height, TextureFormat.RGB24, false);
        m_Texture.Apply ();
      
        if (gameObject.GetComponent<Renderer> ()) {
              gameObject.GetComponent<Renderer> ().material.mainTexture = m_Texture;
        } else if (gameObject.GetComponent (typeof(GUITexture))) {
              var m_GUITexture = gameObject.GetComponent (typeof(GUITexture)) as GUITexture;
              m_GUITexture.texture = m_Texture;
        } else {
              Debug.Log ("Game object has no renderer or gui texture to assign the generated texture to!");
        }
  
  
        // play on start
        if (PlayAtStart) {
              mPlay ();
        }
        
    }
  
void mPlay () {
      int r = SetMovie (myMovie, m_Texture.width, m_Texture.height, m_Texture.GetInstanceID ());
      // Any non-zero result is logged and leaves the coroutine unstarted.
      if (r != 0) {
            Debug.Log ("Error " + r + " from SetMovie()");
      } else {
            // Starting it by name is what lets mEnd stop it by the same name.
            StartCoroutine ("MovieUpdate");
      }
}
  
void mEnd () {
      // stop the async coroutine
      StopCoroutine ("MovieUpdate");
      // Looping restarts through mPlay, reloading the movie; LoopCounter counts the loops.
      if (PlayLoop) {
            // Pre-increment makes the first loop log as 1.
            Debug.Log ("Starting loop nr: " + ++LoopCounter);
            mPlay ();
      }
}
  
IEnumerator MovieUpdate () {
      StartMoviePlaying ();
      while (!IsMovieDonePlaying ()) {
            // The wait below spaces updates by PlayAtFramerate rather than the game's frame rate.
            UpdateTexture (m_Texture.GetInstanceID ());
            yield return new WaitForSeconds (MovieFramerate);
      }
      mEnd ();
}
}
