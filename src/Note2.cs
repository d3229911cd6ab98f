using UnityEngine;

public class note2 : MonoBehaviour {

    public Tutorial tutor;

    void OnDestroy()
    {
        // Destroying this object, such as killing the test enemy, advances the tutorial.
        tutor.Tap();
    }
}
