using UnityEngine;

/// <summary>
/// Holds only a level value; the Start and Update methods are empty.
/// </summary>
public class AIPropertySystem : MonoBehaviour
{
	public int level;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
