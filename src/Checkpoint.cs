/*
 * When a Player root enters the trigger, every Checkpoint is switched off and untagged, then this
 * one takes the Checkpoint tag and on sprite.
 */
using UnityEngine;

// DESC=This class is used for flagging the player progress.
public class Checkpoint : MonoBehaviour
{
    public Sprite on;
    public Sprite off;

    private void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.root.CompareTag("Player"))
        {
            TurnOn();
        }
    }

    public void TurnOn()
    {
        // AllOff also resets this one, so the tag and sprite must follow it.
        AllOff();
        gameObject.tag = "Checkpoint";
        GetComponent<SpriteRenderer>().sprite = on;
    }

    public void TurnOff()
    {
        gameObject.tag = "Untagged";
        GetComponent<SpriteRenderer>().sprite = off;
    }

    public static void AllOff()
    {
        foreach (Checkpoint check in FindObjectsOfType(typeof(Checkpoint)))
        {
            check.TurnOff();
        }
    }
}
