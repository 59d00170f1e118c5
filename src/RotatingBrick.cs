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
            // Each turn is a quarter turn about y; rotationVal only counts up.
            transform.Rotate(0, 90, 0);
            timeToRotate = 3;
        }
        else {
            timeToRotate -= Time.deltaTime;
        }

    }
}
