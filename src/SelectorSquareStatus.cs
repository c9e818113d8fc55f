/*
 * Holds one integer colour index, set to 0 in Start; the setter stores any value unchecked, and a
 * value set before Start runs is overwritten with 0.
 */
using UnityEngine;

public class SelectorSquareStatus : MonoBehaviour {

  int currentColor;

	// Use this for initialization
	void Start () {
		currentColor = 0;
	}

  public void SetCurrentColor (int currentColor) {
    this.currentColor = currentColor;
  }

  public int GetCurrentColor() {
    return currentColor;
  }
}
