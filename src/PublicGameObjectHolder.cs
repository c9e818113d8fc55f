using UnityEngine;

public class PublicGameObjectHolder : MonoBehaviour {

    /// <summary>
    /// Set in the Inspector; the getters hand these references back unchanged.
    /// </summary>
    public GameObject tutorialSlide1, tutorialSlide2;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject GetTutorialSlide1()
    {
        return tutorialSlide1;
    }

    public GameObject GetTutorialSlide2()
    {
        return tutorialSlide2;
    }
}
