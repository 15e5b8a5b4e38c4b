/*
 * Declares a tk2dSprite reference and several float and bool fields, but Start and shoti have
 * empty bodies, so the class runs no code.
 */
using UnityEngine;

public class AchSprite : MonoBehaviour {
    public tk2dSprite my_Sprite;
    private float Ach = 1;
    private bool ChangeAch = true;
    private float AchThreshold;
    public bool TapBool;
    float time;

    void Start() {
    }
    public void shoti() {
    }
}
