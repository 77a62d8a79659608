/*
 * Scene-switching helpers for UI buttons. GoToScene loads the scene named in the inspector, or
 * logs an error when that name is empty. ReloadScene restarts the active scene by loading it under
 * its own name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMover : MonoBehaviour
{
    public string sceneName; // 전환할 씬 이름

    void Start()
    {

    }

    void Update()
    {
        
    }

    public void GoToScene()
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            SceneManager.LoadScene(sceneName);
            Debug.Log("씬 '" + sceneName + "'으로 이동합니다.");
        }
        else
        {
            Debug.LogError("씬 이름이 설정되지 않았습니다. sceneName 변수를 확인하세요.");
        }
    }

    public void ReloadScene()
    {
        // 현재 활성화된 씬의 이름을 가져옵니다.
        string currentSceneName = SceneManager.GetActiveScene().name;

        // 해당 씬을 다시 로드합니다.
        SceneManager.LoadScene(currentSceneName);

        Debug.Log("씬 '" + currentSceneName + "'을 다시 엽니다.");
    }
}
