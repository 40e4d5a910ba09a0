using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

    public class TitleScreen : MonoBehaviour
    {


        private bool loadScene = false;

        public GameObject loadingText;

        // Update is called once per frame
        void Update()
        {
            if ((Input.anyKeyDown) && !loadScene)
            {

                // Set before the coroutine starts so further key presses never begin a second
                // scene load.
                loadScene = true;
                // loadingText must be assigned in the Inspector, or this throws on the first key
                // press.
                loadingText.SetActive(true);

                StartCoroutine(LoadNewScene());

            }
        }

        IEnumerator LoadNewScene()
        {
            // Start an asynchronous operation to load the scene at build index 1.
            AsyncOperation async = SceneManager.LoadSceneAsync(1);

            // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
            while (!async.isDone)
            {
                // Yields once per frame until the load completes.
                yield return null;
            }
        }
    }
