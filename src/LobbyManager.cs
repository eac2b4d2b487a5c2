using System.Collections;
using UnityEngine;

/// <summary>
/// Lobby scene root. Pop-ups hand the lobby menu back through ShowMenuScrollView when they close.
/// </summary>
public class LobbyManager : MonoBehaviour
{
    public static LobbyManager Instance;

    /// <summary>
    /// 主菜单
    /// </summary>
    public GameObject menuScrollView;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the lobby menu again once delay seconds have passed, so the closing pop-up's
    /// animation can finish first.
    /// </summary>
    public void ShowMenuScrollView(float delay)
    {
        StartCoroutine(ShowMenu(delay));
    }

    IEnumerator ShowMenu(float delay)
    {
        yield return new WaitForSeconds(delay);
        menuScrollView.SetActive(true);
    }
}
