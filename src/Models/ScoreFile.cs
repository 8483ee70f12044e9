/*
 * A serializable container for a list of scores; the list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace ForestFlyer.Core.Models
{
	public class ScoreFile
	{
		private List<Score> scores;

		public List<Score> Scores
		{
			get
			{
				return scores;
			}
			set
			{
				scores = value;
			}
		}

		public ScoreFile()
		{
		}
	}
}
