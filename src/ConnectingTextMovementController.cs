/*
 * Slides one letter of a connecting caption to an x position chosen by the object's name, easing
 * in over several frames. MoveLetters resets the target and starts the ellipsis animation. Destroy
 * sends the letter off to x 10, and when that exit finishes the letter jumps to x -10, so the next
 * MoveLetters brings it in from the left.
 */
using UnityEngine;

public class ConnectingTextMovementController : MonoBehaviour {

    float targetX;
    bool moveLetters;
    bool destroy;

	// Use this for initialization
	void Start () {
        SetTargetX();
	}
	
	// Update is called once per frame
	void Update () {
	
        if(moveLetters)
        {
            // Each frame covers 5 × deltaTime of the remaining gap, so motion slows near the
            // target; a gap of 2 at a deltaTime of 0.02 moves 0.2.
            transform.Translate(new Vector3((targetX - transform.position.x) * Time.deltaTime * 5f, 0, 0));

            // Within 0.01 the letter is snapped exactly onto the target and movement stops.
            if(Mathf.Abs(targetX - transform.position.x) < 0.01f)
            {
                moveLetters = false;
                
                if(destroy)
                {
                    destroy = false;
                    targetX = -10;
                    transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
                }
                
            }
        }
	}

    public void MoveLetters()
    {
        SetTargetX();
        moveLetters = true;
        GameObject.Find("Connecting Text").GetComponent<EllipsisController>().StartCyclingEllipsis();
    }

    /// <summary>
    /// Only sets the exit target; the move happens over the following Update calls.
    /// </summary>
    public void Destroy()
    {
        targetX = 10f;
        destroy = true;
        moveLetters = true;
    }

    private void SetTargetX()
    {
        // A name not listed leaves targetX unchanged, which is 0 on first use.
        switch (name)
        {
            case "Connecting Text 1":
                targetX = -2.27f;
                break;
            case "Connecting Text 2":
                targetX = -1.69f;
                break;
            case "Connecting Text 3":
                targetX = -1.18f;
                break;
            case "Connecting Text 4":
                targetX = -0.68f;
                break;
            case "Connecting Text 5":
                targetX = -0.2f;
                break;
            case "Connecting Text 6":
                targetX = 0.27f;
                break;
            case "Connecting Text 7":
                targetX = 0.68f;
                break;
            case "Connecting Text 8":
                targetX = 0.93f;
                break;
            case "Connecting Text 9":
                targetX = 1.23f;
                break;
            case "Connecting Text 10":
                targetX = 1.70f;
                break;
            case "Connecting Text 11":
                targetX = 2.048829f;
                break;
            case "Connecting Text 12":
                targetX = 2.238829f;
                break;
            case "Connecting Text 13":
                targetX = 2.429429f;
                break;
        }
    }
}
