/*
 * Scales the object from zero to full size over one second, overshooting slightly.
 */
using UnityEngine;
using DG.Tweening;

public class GameObjectAppear : MonoBehaviour {
	
	void Start () {
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBack);
	}
		
	void Update () {
	
	}
}
