/*
 * Waits for the summed duration of the logo's color tweens, then tells the Logo scene it is done.
 */
using UnityEngine;

public class GUI_Logo : MonoBehaviour {

    private Transformer_Scalar _Timer = new Transformer_Scalar(0.0f);

    void Awake()
    {
        GameObject gameObject = Helper.FindChildGameObject(this.gameObject, "Sprite_Logo");

        TweenColor[] pTweenColors = gameObject.GetComponents<TweenColor>();

        float fTotalTime = 0.0f;
        foreach(TweenColor pTweenColor in pTweenColors)
        {
            // Only durations are summed, not delays; tweens of 1 s and 2 s give a 3 s event.
            fTotalTime += pTweenColor.duration;
        }

        TransformerEvent_Scalar KE = null;
        KE = new TransformerEvent_Scalar(fTotalTime, 0); _Timer.AddEvent(KE);

        _Timer.SetCallback(null, OnDone_Alpha);
        _Timer.OnPlay();
    }

    void Update()
    {
        _Timer.Update(Time.deltaTime);
    }
    void OnDone_Alpha(TransformerEvent eventValue)
    {
        Logo pLogo = AppInstance.Instance._SceneManager.GetScene_Logo();
        pLogo.OnDone_Logo();
    }
}
