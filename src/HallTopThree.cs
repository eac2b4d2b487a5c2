/*
 * Fills one podium slot. The entry overload resets the slot through Init() and then sets the
 * nickname and loads the hero texture from Resources under HeroTex. Init() clears the name and
 * shows a fixed placeholder texture tinted black.
 */
using UnityEngine;

public class HallTopThree : MonoBehaviour {
    public UISprite cupSpr;
    public UILabel nameLab;
    public UITexture UserTex;
    public UILabel rankLab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(FairArenaHall mHall)
    {
		Init();
        
        nameLab.text = mHall.tNickName;
        UserTex.mainTexture = Resources.Load(string.Format("HeroTex/{0}", mHall.mHeroPro.tImgName)) as Texture;
        UserTex.color = new Color(255,255,255);
    }

	public void Init()
	{
        nameLab.text = string.Empty;
        UserTex.mainTexture = Resources.Load(string.Format("HeroTex/{0}", 1102)) as Texture;
        UserTex.color = new Color(0,0,0);
	}
}
