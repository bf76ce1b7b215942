using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persists across scenes and loads them; every scene starts with time running, since a game over
/// or a tutorial prompt leaves it stopped.
/// </summary>
public class SceneChanger : MonoBehaviour {
    public static SceneChanger instance;

    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }

    public void LoadScene(string sceneName) {
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }
}
