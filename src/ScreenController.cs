/*
 * Fits the world to the screen one frame after start. It places the camera and backdrop plane,
 * gives the spawn manager its spawn point, and only then tells the cannon to set its pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenController : MonoBehaviour {
    public GameObject cannon;
    public GameObject plane;
    private float cameraSize;
    public float UIHeight;
    private float boundZ;

    // Use this for initialization
    private void Start() {
        StartCoroutine(SetupUIPoint());
    }

    private IEnumerator SetupUIPoint() {
        yield return SetCamera();
        cannon.SendMessage("SetPivotPoint");
    }

    private IEnumerator SetCamera() {
        yield return null;

        cameraSize = Camera.main.orthographicSize;

        // World units per pixel: size 5 and height 1000 give 0.01, so UIHeight 100 shifts the
        // camera down by 1, and a width of 2000 makes boundZ 20.
        var screenRatio = 2 * cameraSize / Screen.height;
        var heightBuffer = UIHeight * screenRatio;

        boundZ = screenRatio * Screen.width;

        Camera.main.transform.position = new Vector3(5, cameraSize - heightBuffer, boundZ / 2 - 1);

        var planeHeight = 2 * cameraSize - heightBuffer;
        plane.transform.position = new Vector3(-10, planeHeight / 2, boundZ / 2 - 1);
        plane.transform.localScale = new Vector3(boundZ / 10.24f, planeHeight / 4.7f, 1);

        SpawnManage.instance.SetSpawnPointAndStart(new Vector3(0, 0, boundZ - 1));
    }
}
