using UnityEngine;

public class PersonCamera : MonoBehaviour {
   
	// Use this for initialization
	void Start () {
        // Raises the camera half a unit once at start.
        Vector3 pos = this.transform.position;
        pos.y += 0.5f;
        this.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {

     

	}
}
