/*
 * Main menu panel. It looks up its two buttons by child name and wires them to Android calls. Play
 * requests an ad, then loads the scene whose build index matches the saved level.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MemuPanel : MonoBehaviour
{
    private Button playBtn;
    private Button yinsiBtn;
    // Start is called before the first frame update
    void Start()
    {
        playBtn = transform.Find("PlayBtn").GetComponent<Button>();
        yinsiBtn = transform.Find("YinsiBtn").GetComponent<Button>();
        playBtn.onClick.AddListener(OnPlayBtnClick);
        yinsiBtn.onClick.AddListener(OnYinsiBtnClick);
    }

    private void OnYinsiBtnClick()
    {
        CSharpCallAndroid.Instance.ShowPrivacy();
    }

    private void OnPlayBtnClick()
    {
        CSharpCallAndroid.Instance.ShowInterAd();
        // On the first run LEVEL is created as 1, so build index 1 is loaded.
        if (!PlayerPrefs.HasKey("LEVEL"))
        {

            PlayerPrefs.SetInt("LEVEL", 1);
            SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("LEVEL"));
        }
        else if (PlayerPrefs.GetInt("LEVEL") > 19)
        {
            // After level 19, Random.Range with int bounds picks a build index from 3 to 17,
            // because the upper bound is exclusive.
            SceneManager.LoadSceneAsync(Random.Range(3, 18));

        }
        else
        {
            SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("LEVEL"));
        }

    }
}
