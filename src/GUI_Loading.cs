/*
 * Decides for each loading screen whether to show the SoulTaker ad button or the regular ad with a
 * help image. The last three picks are kept in GameInfo._soultakerVal as a ring.
 */
using UnityEngine;

public class GUI_Loading : MonoBehaviour {
	int _soulTakerAdsChance;
    int _userId;

	void Awake()
    {
        int chance=UnityEngine.Random.Range(0,3);

        if (AppInstance.Instance._ServerData._showSoulTaker)
        {
            // Range(0, 3) gives 0, 1 or 2, and only 2 shows SoulTaker. The pick lands in slot
            // _curLoadingVal % 3.
            _soulTakerAdsChance = UnityEngine.Random.Range(0, 3);
            int index = GameInfo._curLoadingVal % 3;
            GameInfo._soultakerVal[index] = _soulTakerAdsChance;

            GameInfo._curLoadingVal++;

            // On slot 0, if neither slot 0 nor slot 1 holds 2, the pick is forced to 2. Example:
            // _curLoadingVal 3 gives index 0, and slots [1,0,..] become [2,0,..].
            if (GameInfo._soultakerVal[0] != 2 &&
                index == 0 &&
                GameInfo._soultakerVal[1] != 2)
            {
                _soulTakerAdsChance = 2;
                GameInfo._soultakerVal[index] = _soulTakerAdsChance;
            }
        }
        else
        {
            _soulTakerAdsChance = 0;
        }
        

        GameObject ads = gameObject.transform.FindChild("Anchor_Center").transform.FindChild("Button_Ads").gameObject;
        GameObject soulTaker = gameObject.transform.FindChild("Anchor_Center").transform.FindChild("SounlTakerAds").gameObject;

        if (2 <= _soulTakerAdsChance)
        {
            if (null != ads)
            {
                ads.SetActive(false);
            }

            if (null != soulTaker)
            {
                UIButton uiButton = soulTaker.GetComponent<UIButton>();
                if (null == uiButton)
                {
                    // Without a UIButton, Awake stops here with the regular ad already hidden.
                    return;
                }

                uiButton.onClick.Add(new EventDelegate(this, "OnClicSoulTakerDownLoad"));
            }
         
        }
        else
        {
            if (null != soulTaker)
            {
                soulTaker.SetActive(false);
            }

            GameObject rSpriteNumber = Helper.FindChildGameObject(gameObject, "Ads");
            UITexture uiTexture = rSpriteNumber.GetComponent<UITexture>();
            uiTexture.mainTexture=Resources.Load("GUI/Help/Help_01")as Texture;

            NGUI_Helper.SetCallback_UIButton(gameObject, "Button_Ads", this, "OnButtonClick_Ads");
        }
	}

    void Update()
    {
    }

    void OnButtonClick_Ads()
    {
    }

    void OnClicSoulTakerDownLoad()
    {
        // The flag pauses GUI_InGame_Start's countdown and is cleared by the pause and notify
        // panels.
        GameInfo._isDownLoad = true;
        GameInfo.OnClickSoulTakerDownBtn();
    }
}
