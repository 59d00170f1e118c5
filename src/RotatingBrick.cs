using UnityEngine;

public class RotatingBrick : MonoBehaviour {

    //vars
    public float timeToRotate = 3.0f;

    public float rotationVal = 90;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (timeToRotate <= 0) {
            rotationVal += 90;
            // The rotation quaternion's x and z parts are passed as Euler degrees, and rotationVal
            // grows by 90 each time, so each turn is larger than the last.
            transform.Rotate(transform.rotation.x, rotationVal, transform.rotation.z);
            timeToRotate = 3;
        }
        else {
            timeToRotate -= Time.deltaTime;
        }

    }
}
