/*
 * Loads the scene at build index 1 when EnterMainScene is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BgEvents : MonoBehaviour
{
	
    public void EnterMainScene()
    {
        SceneManager.LoadScene(1);
    }

}
