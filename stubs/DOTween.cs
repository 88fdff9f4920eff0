// DOTween stand-in, not DOTween: the one shortcut that src/ calls. DOShakePosition moves the transform
// about its place for the duration, then puts it back.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static void DOShakePosition( this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping )
		{
			Application.HostLog( "shake " + target.gameObject.name );
			Shake shake = target.gameObject.AddComponent<Shake>();
			shake.home = target.localPosition;
			shake.end = Time.time + duration;
			shake.strength = strength;
			shake.snapping = snapping;
		}
	}

	internal class Shake : MonoBehaviour
	{
		internal Vector3 home;
		internal float end, strength;
		internal bool snapping;
		private readonly System.Random random = new System.Random();

		private void Update()
		{
			if( Time.time >= end )
			{
				transform.localPosition = home;
				Destroy( this );
				return;
			}
			transform.localPosition = home + new Vector3( offset(), offset(), 0 );
		}

		private float offset()
		{
			float value = ( (float)random.NextDouble() * 2 - 1 ) * strength;
			return snapping ? System.MathF.Round( value ) : value;
		}
	}
}
