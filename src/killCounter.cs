/*
 * Each enable increments kills, displays it and kills times banana, and adds that product to the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class killCounter : MonoBehaviour {
    public Text killCount;
    public Text BCount;

    int kills=0;
    int banana=5;

    void OnEnable()
    {
        kills++;
        killCount.text= "+"+kills;
        BCount.text = ""+kills*banana;
        AceEvents.AddScore.Invoke(kills*banana, null);
    }
}
