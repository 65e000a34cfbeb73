/*
 * Each frame, pulls the coin toward an assigned player transform by at most 0.9 units; once within
 * one unit, it snaps to Pos, clears the target and deactivates itself.
 */
using UnityEngine;

public class coinControl : MonoBehaviour {
    Transform coinTrans;
    public Transform playerTaransform;
    public Vector3 Pos;
    int coinSpeed = 4;

    void Start () {
        coinTrans = transform;
	}

	void Update () {
        coinTrans.Rotate(0,0,0);
        if (playerTaransform!=null)
        {
            coinTrans.position = Vector3.MoveTowards(coinTrans.position, playerTaransform.position, 0.9f);
            if (Vector3.Distance(coinTrans.position, playerTaransform.position) < 1f)
            {
                coinTrans.position = Pos;
                playerTaransform = null;
                gameObject.SetActive(false);
            }
        } 
	}
}
