/*
 * With inheritDir, Start sets the AreaEffector2D force angle to the z rotation plus 90, so 0 gives
 * 90.
 */
using UnityEngine;

public class ForceApplicator : MonoBehaviour
{

    public bool inheritDir;

    void Start()
    {
        if (inheritDir)
        {
            GetComponent<AreaEffector2D>().forceAngle = (transform.localEulerAngles.z + 90);

        }
    }

    void Update()
    {

    }
}
