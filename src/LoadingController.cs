/*
 * Waits 3 s, then loads Scene_UI in the background without activating it, while a shown progress
 * value climbs by 2 per frame toward the real percentage and finally to 100. Going from 0 to 100
 * at 2 per frame takes 50 frames, and activation is allowed only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingController : MonoBehaviour
{
    private AsyncOperation async;                 //异步对象   
    private int flag_jindu;                       //当前进度
    private float flag_displayjindu;                   //显示进度

    void Start()
    {
        Invoke( "ChangeScene", 3f );
    }

    void ChangeScene()
    {
        StartCoroutine( "loadScene" );
    }

    IEnumerator loadScene()
    {
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Scene_UI" );
        // While activation is held, the reported progress stops at 0.9, which is why the loop
        // below ends at that value.
        async.allowSceneActivation = false;

        //在 异步对象 还没有跳转下一个场景的情况下
        while(async.progress < 0.9f)
        {
            flag_jindu = (int)(async.progress * 100);

            while(flag_displayjindu < flag_jindu)
            {
                flag_displayjindu += 2;
                Debug.Log( flag_displayjindu );
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();
        }

        flag_jindu = 100;
        while(flag_displayjindu < flag_jindu)
        {
            flag_displayjindu += 2;
            yield return new WaitForEndOfFrame();
        }

        async.allowSceneActivation = true;
        yield return async;
    }
}
