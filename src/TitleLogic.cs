using System;
using UnityEngine;

[Serializable]
public class TitleLogic : MonoBehaviour {
    public GameObject flashObj;
    public GameObject menuObj;
    public GameObject startObj;
    public GameObject freeObj;
    public GameObject marker1;
    public GameObject marker2;
    public GameObject marker3;
    public GameObject marker4;
    public GameObject lookAtTarget;
    float timer = 0.0f;
    float startCameraTime = 0.0f;
    bool haveFlashed = false;
    bool haveZoomed = false;
    bool haveDestroyed3D = false;

    public virtual void OnLevelWasLoaded() {
        startCameraTime = Time.time;
    }

    public virtual void Start() {
        FacebookGD.Init();
    }

    public virtual void Update() {
        // The opening runs on seconds since startCameraTime: before 1.5 at marker1, until 3 at
        // marker2, until 5 zooming from marker3 toward marker4, until 5.5 flashing, and until 7
        // removing the 3D scenery.
        if (!((Time.time - startCameraTime) >= 1.5f)) {
            // starting zoom
            Camera.mainCamera.transform.position = marker1.transform.position;
        } else if (!((Time.time - startCameraTime) >= 3)) {
            // highest point
            Camera.mainCamera.transform.position = marker2.transform.position;
        } else if (!((Time.time - startCameraTime) >= 5)) {
            // finale point
            // Update runs every frame, so the flags keep each tween and lookup to one start, and
            // the camera is put at marker3 once for the tween to move it on.
            if (!haveZoomed) {
                Camera.mainCamera.transform.position = marker3.transform.position;
                iTween.MoveTo(GameObject.Find("Main Camera"), iTween.Hash(
                    "position", marker4.transform.position,
                    "time", 2,
                    "easetype", iTween.EaseType.easeOutQuad
                ));
                haveZoomed = true;
            }
        } else if (!((Time.time - startCameraTime) >= 5.5f)) {
            // flashing and finale stuff
            ScoreManager.correctCount = 5;
            if (!haveFlashed) {
                iTween.FadeTo(flashObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
                // The half-second delay starts the fade-out when the fade-in ends, so the flash
                // lasts one second in all.
                iTween.FadeTo(flashObj, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.5f));

                // The menu and buttons fade in alongside the flash fading out, so they appear as
                // it clears.
                iTween.FadeTo(menuObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.5f));
                iTween.FadeTo(startObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.5f));
                iTween.FadeTo(freeObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.5f));

                ChangeToScene changeToScene = (ChangeToScene)GameObject.Find("StartBtn").GetComponent("ChangeToScene");
                ButtonBehavior buttonBehavior = (ButtonBehavior)GameObject.Find("StartBtn").GetComponent("ButtonBehavior");
                changeToScene.enabled = true;
                buttonBehavior.enabled = true;

                haveFlashed = true;
            }
        } else if (!((Time.time - startCameraTime) >= 7) && !haveDestroyed3D) {
            UnityEngine.Object.Destroy(GameObject.Find("3DObjects"));
            haveDestroyed3D = true;
        }

        // This runs after any position change in the same frame, so the camera faces the target
        // from wherever it was put.
        if (this.lookAtTarget) {
            Camera.mainCamera.transform.LookAt(this.lookAtTarget.transform.position);
        }
    }
}
