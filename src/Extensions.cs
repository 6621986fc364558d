/*
 * DOTween helpers that fade a colour on a Bone2D.Armature or a SpriteRenderer through its color
 * property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public static class Extensions
{
	public static Bone2D.Armature DOColor(this Bone2D.Armature armature,Color endValue,float duration)
	{
		// The tween starts at once. The target is returned, not the tween, so ease or callbacks
		// can't be chained onto the result.
		DOTween.To(()=> armature.color,(value)=>armature.color = value,endValue,duration);
		return  armature;
	}
	public static SpriteRenderer DOColor(this SpriteRenderer armature,Color endValue,float duration)
	{
		DOTween.To(()=> armature.color,(value)=>armature.color = value,endValue,duration);
		return  armature;
	}
}
