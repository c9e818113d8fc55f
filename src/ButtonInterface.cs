/*
 * Declares three touch-check callbacks, each taking a Vector3 position.
 */
using UnityEngine;

public interface ButtonInterface {
    void CheckTouch1(Vector3 pos);
    void CheckTouch2(Vector3 pos);
    void CheckTouch3(Vector3 pos);
}
