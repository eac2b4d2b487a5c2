/*
 * Plays an "OpenBox" animation and, about 1.15 seconds later, calls the playEnd callback if one is
 * set; the string overload of Play only swaps the box's sprite through the kit bag atlas. The
 * components are fetched in Awake, so Play must not be called before that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxShow : MonoBehaviour
{
    private UIPlayAnimation playAnimation;
    private Animator animator;
    public UISprite sprite;
    public System.Action playEnd;
	
    void Awake()
    {
        playAnimation = GetComponent<UIPlayAnimation>();
        animator = GetComponent<Animator>();
    }

    void Start()
    {

    }

    public void Play()
    {
        animator.enabled = true;
        animator.Play("OpenBox");
        StartCoroutine(DestroyThis());
    }

    public void Play(string spriteName)
    {
        Debuger.LogError("Box Play");
        sprite.spriteName =  spriteName;
        KitBagAtlasManager.Instance.SetSprite(sprite, spriteName);
    }

    /// <summary>
    /// Waits 1.15 seconds, then calls playEnd once if it is set; the object itself is left in
    /// place.
    /// </summary>
    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(1.15f);
        if (playEnd != null)
        {
            playEnd();
            Debuger.LogError("PlayerEnd");
        }
    }
}
