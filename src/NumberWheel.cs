using UnityEngine;

/// <summary>
/// Digit wheel of the countdown timer. The digits are children of the wheel, 0.60 apart, and wrap
/// around; dragging one moves them all vertically, and the release eases the nearest digit onto
/// the wheel's own y, which is the selected number.
/// </summary>
public class NumberWheel : MonoBehaviour {

	[SerializeField]
	private GameObject zero;
	[SerializeField]
	private GameObject one;
	[SerializeField]
	private GameObject two;
	[SerializeField]
	private GameObject three;
	[SerializeField]
	private GameObject four;
	[SerializeField]
	private GameObject five;
	[SerializeField]
	private GameObject six;
	[SerializeField]
	private GameObject seven;
	[SerializeField]
	private GameObject eight;
	[SerializeField]
	private GameObject nine;

	/// <summary>
	/// Index i holds the digit i, so the index of the centred digit is the wheel's number.
	/// </summary>
	private GameObject[] numbers;
	private int numberCount;

	private bool touched, centerNumbers;
	private float previousYPosition, movementDistance;

	// Update is called once per frame
	void Update () {
		if (numbers == null)
			return;

		if (touched && Input.GetMouseButton(0)) {
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			movementDistance = wp.y - previousYPosition;
			MoveNumbers(movementDistance);
			previousYPosition = wp.y;
		}
		// The touched digit may have scrolled out of view and been deactivated, so a release is
		// also noticed here.
		else if (touched) {
			touched = false;
			centerNumbers = true;
		}
		else if (centerNumbers) {
			CenterNumbers();
		}
	}

	/// <summary>
	/// Builds a 0 to 9 wheel at height y and depth z and slides it in to x.
	/// </summary>
	public void CreateWheel(float x, float y, float z) {
		CreateNumbers(10, x, y, z);
	}

	/// <summary>
	/// Same as CreateWheel with the digits 0 to 5, for the tens of minutes.
	/// </summary>
	public void CreateSixWheel(float x, float y, float z) {
		CreateNumbers(6, x, y, z);
	}

	public int GetCurrentNumber() {
		int current = 0;
		for (int i = 1; i < numberCount; i++) {
			if (Mathf.Abs(GetOffset(i)) < Mathf.Abs(GetOffset(current)))
				current = i;
		}
		return current;
	}

	/// <summary>
	/// Slides the wheel off to the right and destroys it there, its digits with it.
	/// </summary>
	public void GetRidOfWheel() {
		touched = false;
		centerNumbers = false;
		GetComponent<CustomLEDController>().Destroy(10f, 5f);
	}

	public void SetTouched(bool touched) {
		if (GetComponent<CustomLEDController>().GetDestroyed())
			return;

		if (touched && !this.touched) {
			previousYPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			movementDistance = 0;
			centerNumbers = false;
		} else if (!touched && this.touched) {
			centerNumbers = true;
		}
		this.touched = touched;
	}

	private void CreateNumbers(int numberCount, float x, float y, float z) {
		this.numberCount = numberCount;
		numbers = new GameObject[numberCount];
		transform.position = new Vector3(transform.position.x, y, z);

		// 0 starts in the middle with 1 above it and the highest digit below it.
		for (int i = 0; i < numberCount; i++) {
			float offset = i * 0.60f;
			if (offset >= numberCount * 0.60f / 2f)
				offset -= numberCount * 0.60f;
			numbers[i] = Instantiate(GetNumberPrefab(i), new Vector3(transform.position.x, y + offset, z), Quaternion.identity);
			numbers[i].transform.parent = transform;
		}
		SetAlphas();

		GetComponent<CustomLEDController>().SetTargetX(x, 10f);
	}

	private GameObject GetNumberPrefab(int i) {
		switch (i) {
			case 0:
				return zero;
			case 1:
				return one;
			case 2:
				return two;
			case 3:
				return three;
			case 4:
				return four;
			case 5:
				return five;
			case 6:
				return six;
			case 7:
				return seven;
			case 8:
				return eight;
			default:
				return nine;
		}
	}

	/// <summary>
	/// Height of digit i above the wheel's centre line.
	/// </summary>
	private float GetOffset(int i) {
		return numbers[i].transform.position.y - transform.position.y;
	}

	private void MoveNumbers(float distance) {
		float wheelHeight = numberCount * 0.60f;

		for (int i = 0; i < numberCount; i++) {
			numbers[i].transform.Translate(0, distance, 0);

			// A digit pushed past one end of the wheel comes back in at the other.
			if (GetOffset(i) >= wheelHeight / 2f)
				numbers[i].transform.Translate(0, -wheelHeight, 0);
			else if (GetOffset(i) < -wheelHeight / 2f)
				numbers[i].transform.Translate(0, wheelHeight, 0);
		}
		SetAlphas();
	}

	/// <summary>
	/// Alpha is 1 on the centre line and 0 at 0.75 away, as in NumberWheelSpinner, so the centred
	/// digit and its two neighbours show. Hidden digits are deactivated so their colliders do not
	/// take touches meant for other objects.
	/// </summary>
	private void SetAlphas() {
		for (int i = 0; i < numberCount; i++) {
			float alpha = 1f - (Mathf.Abs(GetOffset(i)) / 0.75f);
			if (alpha <= 0f) {
				numbers[i].SetActive(false);
			} else {
				numbers[i].SetActive(true);
				Color tempColor = numbers[i].GetComponent<SpriteRenderer>().color;
				numbers[i].GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, alpha);
			}
		}
	}

	/* after the release, glide on with the last drag step, then ease the nearest digit to the centre */
	private void CenterNumbers() {
		if (movementDistance > 0.01f || movementDistance < -0.01f) {
			movementDistance *= 0.95f;
			MoveNumbers(movementDistance);
		} else {
			float offset = GetOffset(GetCurrentNumber());
			if (Mathf.Abs(offset) < 0.01f) {
				MoveNumbers(-offset);
				centerNumbers = false;
			} else {
				MoveNumbers(-offset * Time.deltaTime * 10f);
			}
		}
	}
}
