/*
 * Loads the scene at build index 2 asynchronously as soon as this object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZScene : MonoBehaviour {

    void Awake() {
        SceneManager.LoadSceneAsync(2);
    }

}
