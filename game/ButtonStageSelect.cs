/*
 * Holds a stage number set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class ButtonStageSelect : MonoBehaviour {

    public int stageNum;

    public void Start() {

    }

    public void Update() {

    }
}
