using System.Collections.Generic;

namespace QuabeLix.DrawTools.Draw
{
	/// <summary>
	/// A step of an exercise, with its key points in order.
	/// </summary>
	public class ExerciceSequence
	{
		private List<TextField> ptCles = new List<TextField>();

		public int getPtCleCount()
		{
			return ptCles.Count;
		}

		/// <summary>
		/// The k-th key point, from 0; callers cast it to TextField.
		/// </summary>
		public object getPtCle(int k)
		{
			return ptCles[k];
		}

		public void addPtCle(TextField ptCle)
		{
			ptCles.Add(ptCle);
		}
	}
}
