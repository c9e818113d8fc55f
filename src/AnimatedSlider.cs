using UnityEngine;

public class AnimatedSlider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Left empty; calling it has no effect.
    /// </summary>
    public void SetTargetX()
    {

    }
}
