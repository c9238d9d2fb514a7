using UnityEngine;

namespace SimpleTween
{
	//A bunch of tween types for those specific common types

	public class TweenFloat : Tween
	{
		/// <summary>
		/// Each tween type passes the value blended from start to end to its setter.
		/// </summary>
		protected Setter<float> setter;
		protected float startVal;
		protected float endVal;
		
		/// <summary>
		/// Leaves setter null; SetValue must not run until it is assigned.
		/// </summary>
		public TweenFloat(){}

		public TweenFloat(Setter<float> set, float start, float end, float duration) : base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;
			// Applies the start value immediately instead of one update later.
			setter(start);
		}
		
		protected override void SetValue(float blend)
		{
			// Linear blend: 0 gives start and 1 gives end. For example, 0 to 1 at blend 0.25 gives
			// 0.25.
			setter (startVal * (1 - blend) + endVal * blend);
		}
		
	}

	public class TweenInt : Tween
	{
		protected Setter<int> setter;
		/// <summary>
		/// Kept as floats so the blend is not rounded at each step.
		/// </summary>
		protected float startVal;
		protected float endVal;
		
		public TweenInt(){}

		public TweenInt(Setter<int> set, int start, int end, float duration) : base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;
			setter(start);
		}
				
		protected override void SetValue(float blend)
		{
			// The cast truncates toward zero. For example, 0 to 10 at blend 0.25 gives 2.5, which
			// becomes 2, and -2.5 becomes -2.
			setter ((int)(startVal * (1 - blend) + endVal * blend));
		}		
	}

	public class TweenVector2 : Tween
	{
		protected Setter<Vector2> setter;
		protected Vector2 startVal;
		protected Vector2 endVal;
		
		public TweenVector2(){}
			
		public TweenVector2(Setter<Vector2> set, Vector2 start, Vector2 end, float duration) : base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;
			//This sets the start value. Otherwise there'd be a single-update delay between starting the tween and the value changing.
			//Could be important in some cases, but in most cases you won't see the difference.
			setter(start);
		}
		
		protected override void SetValue(float blend)
		{
			// Blends each component separately.
			setter (startVal * (1 - blend) + endVal * blend);
		}
		
	}

	public class TweenVector3 : Tween
	{
		protected Setter<Vector3> setter;
		protected Vector3 startVal;
		protected Vector3 endVal;
		
		public TweenVector3(){}

		public TweenVector3(Setter<Vector3> set, Vector3 start, Vector3 end, float duration) : base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;
			//This sets the start value. Otherwise there'd be a single-update delay between starting the tween and the value changing.
			//Could be important in some cases, but in most cases you won't see the difference.
			setter(start);
		}
		
		protected override void SetValue(float blend)
		{
			setter (startVal * (1 - blend) + endVal * blend);
		}
		
	}

	public class TweenColor : Tween
	{
		protected Setter<Color> setter;
		protected Color startVal;
		protected Color endVal;
		
		public TweenColor(){}

		public TweenColor(Setter<Color> set, Color start, Color end, float duration) : base(duration)
		{
			setter = set;
			startVal = start;
			endVal = end;
			//This sets the start value. Otherwise there'd be a single-update delay between starting the tween and the value changing.
			//Could be important in some cases, but in most cases you won't see the difference.
			setter(start);
		}
		
		protected override void SetValue(float blend)
		{
			// Each channel, alpha included, is blended separately.
			setter (startVal * (1 - blend) + endVal * blend);
		}
		
	}

}
