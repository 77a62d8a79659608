/*
 * Loads the scene named TitleScene when MoveToTitleScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    public void MoveToTitleScene()
    {
        SceneManager.LoadScene("TitleScene");
    }
}
