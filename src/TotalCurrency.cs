using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's coins, saved in PlayerPrefs "TotalCurrency"; its Text shows the saved total.
/// </summary>
public class TotalCurrency : MonoBehaviour
{
    public static TotalCurrency Static;
    public Text currencyText;

    void OnEnable()
    {
        Static = this;
    }

    void Update()
    {
        currencyText.text = PlayerPrefs.GetInt("TotalCurrency", 0).ToString();
    }

    public void AddCurrency(int amount)
    {
        PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency", 0) + amount);
    }
}
