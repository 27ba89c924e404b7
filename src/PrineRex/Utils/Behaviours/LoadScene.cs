/*
 * Starts an async load of sceneName once the first frame has finished rendering.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineRex.Utils.Behaviours
{
    public class LoadScene : MonoBehaviour
    {
        [SerializeField] private string sceneName;
    
        private void Start ()
        {
            StartCoroutine(LoadSceneCor());
        }

        private IEnumerator LoadSceneCor()
        {
            // The current frame finishes drawing before the load begins. The returned load
            // operation is not kept.
            yield return new WaitForEndOfFrame();
            SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
