using System.Collections.Generic;
using QuabeLix.DrawTools.Draw.Surface;
using QuabeLix.DrawTools.Enums;

namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// An exercise (drill) of a training session: its sequences and its drawing surfaces.
	/// </summary>
	public class Exercice
	{
		private List<ExerciceSequence> sequences = new List<ExerciceSequence>();
		private List<DrawSurface> surfaces = new List<DrawSurface>();

		public int sequenceCount()
		{
			return sequences.Count;
		}

		/// <summary>
		/// The j-th sequence, from 0.
		/// </summary>
		public ExerciceSequence getExerciSeq(int j)
		{
			return sequences[j];
		}

		public void addExerciSeq(ExerciceSequence seq)
		{
			sequences.Add(seq);
		}

		public int surfaceCount()
		{
			return surfaces.Count;
		}

		/// <summary>
		/// The i-th surface, from 0, whatever its animation.
		/// </summary>
		public DrawSurface getSurface(int i)
		{
			return surfaces[i];
		}

		public void addSurface(DrawSurface surface)
		{
			surfaces.Add(surface);
		}

		/// <summary>
		/// Number of surfaces holding a flash animation.
		/// </summary>
		public int GetFlashAnimationCount()
		{
			int count = 0;
			foreach(DrawSurface s in surfaces)
			{
				if(s.AnimType == AnimationType.flash)
					count++;
			}
			return count;
		}

		/// <summary>
		/// The i-th surface holding a flash animation, counted from 1 as the callers do; null when
		/// there is none.
		/// </summary>
		public DrawSurface GetSurfaceWithFlashAnim(int i)
		{
			int count = 0;
			foreach(DrawSurface s in surfaces)
			{
				if(s.AnimType == AnimationType.flash)
				{
					count++;
					if(count == i)
						return s;
				}
			}
			return null;
		}
	}
}
