using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// DESC=This class is used for making an explosive game object.
public class ExplosiveBarrell : MonoBehaviour
{
    public GameObject replace;
    bool killed = false;

    void Start()
    {

    }

    void Kill()
    {
		if (!LevelEditor.isInEditor)
		{
			if (!killed)
			{
				StartCoroutine("Explode");
				// The flag stops repeated Kill calls from starting a second explosion.
				killed = true;
			}
		}
    }

    IEnumerator Explode()
    {
        yield return new WaitForSeconds(0);
        // Destroy is deferred to the end of the frame, so the transform is still usable below.
        Destroy(gameObject);
        Instantiate(replace, transform.position, Quaternion.identity);
        foreach (Rigidbody2D rb in FindObjectsOfType(typeof(Rigidbody2D)))
        {
            float dist = Vector2.Distance(transform.position, rb.transform.position);
            if (dist < 10)
            {
                // The force falls off linearly. For example, at 4 units it is 500 × 6 = 3000.
                rb.AddForce((rb.transform.position - transform.position).normalized * 500 * (10 - dist));

                if (dist < 3)
                {
                    // Chains Kill within 3 units; a body that has no Kill method ignores it.
                    rb.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
