/*
 * Sweeps the badge's Light child from x -210 to x 210 in one second, with a 0.25 s pause, and
 * repeats while the object is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerBadgeShine : MonoBehaviour {

	private Sequence moveSequence;

	private void OnEnable() {
		var lightTransform = transform.Find("Light");
		lightTransform.localPosition = new Vector3(-210f, 7f, 0f);
	
		moveSequence = DOTween.Sequence();

		moveSequence.Append(lightTransform.DOLocalMoveX(210f, 1f).SetEase(Ease.Linear).SetLoops(-1));
		moveSequence.AppendInterval(0.25f);
		moveSequence.SetEase(Ease.Linear).SetLoops(-1);
	}

	private void OnDisable() {
		if (moveSequence != null) {
			// Killing the sequence on disable stops repeated enabling from stacking up sequences.
			moveSequence.Kill();
		}
	}
}
