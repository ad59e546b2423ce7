/*
 * A loading screen: loads the scene named by the Scene PlayerPrefs key in the background and moves
 * the Slider object's bar one percent per frame, activating the scene only after the bar reaches
 * 100.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class 异步加载 : MonoBehaviour {

    private Slider slider;//加载进度条
    private AsyncOperation operation;
    private int progress;//当前进度

    void Start()
    {
        //初始化
        progress = 0;
        operation = null;
        //获取Slider组件
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        //开启异步加载协程
        StartCoroutine("LoadScene");
    }
	void Update () 
    {
        // progress is an int from 0 to 100, so 45 shows as 0.45.
        slider.value = (float)progress / 100;
	}
    IEnumerator LoadScene()
    {
        operation = SceneManager.LoadSceneAsync(PlayerPrefs.GetString("Scene"));
        //取消场景自动加载
        operation.allowSceneActivation = false;

        //当加载完成时，progress=0.9，而我们的进度条是根据int类型来改变的，所以要乘以100
        while (operation.progress < 0.9f)
        {
            //找到此时进度对应的整数
            int toProgress = (int)(operation.progress * 100);

            //让进度条顺滑地加载
            while (progress < toProgress)
            {
                // Stepping once per frame makes the bar trail the real load: operation.progress
                // 0.45 gives a target of 45, reached one frame at a time.
                ++progress;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        //当进度到达90%时开始执行
        //进入实际加载阶段
        int toProgress2 = 100;
        //让进度条顺滑地加载
        while (progress < toProgress2)
        {
            ++progress;
            yield return new WaitForEndOfFrame();

        }
        //跳转场景
        operation.allowSceneActivation = true;

    }
}
