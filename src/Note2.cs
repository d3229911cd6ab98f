/*
 * Advances the tutorial one step when this object is destroyed.
 */
using UnityEngine;

public class Note2 : MonoBehaviour {

    public Tutorial tutor;

    void OnDestroy()
    {
        tutor.Tap();
    }
}
