/*
 * Holds one score value and the local time it was last set. The constructor and every SetValue
 * refresh the timestamp, so each IncrementBy does too.
 */
using ForestFlyer.Core.Controls;
using System;

namespace ForestFlyer.Core.Models
{
	public class Score
	{
		private DateTime dateTime;
		private int value;

		public DateTime DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				dateTime = value;
			}
		}

		public int Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		public Score()
		{
			this.dateTime = DateTime.Now;
			this.value = 0;
		}

		public void SetValue(int value)
		{
			this.dateTime = DateTime.Now;
			this.value = value;
		}

		public void IncrementBy(int increment)
		{
			SetValue(this.value + increment);
		}
	}
}
