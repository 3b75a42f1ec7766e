using UnityEngine;

public class ExplosionArm : MonoBehaviour
{
    public Vector3 velocity;
    public float speed;
    private float gravitySpeed;

    public float gravity = 20.0f;
    public float maxFallSpeed = 2.0f;

    void Start()
    {
        velocity += new Vector3(Random.Range(-speed,speed), Random.Range(-speed, speed), Random.Range(-speed, speed));
    }

    void Update()
    {
        gravitySpeed -= gravity * Time.deltaTime;
        // Keeps the vertical speed within plus or minus maxFallSpeed, so the pieces fall at up to
        // maxFallSpeed.
        gravitySpeed = Mathf.Clamp(gravitySpeed, -maxFallSpeed, maxFallSpeed);

        // Translate moves in local space, so the pieces follow this object's rotation.
        transform.Translate(velocity * Time.deltaTime);
        transform.position += new Vector3(0, gravitySpeed * Time.deltaTime, 0);
        // Forces z back to 0 so the pieces stay on the 2D plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);


    }
}
