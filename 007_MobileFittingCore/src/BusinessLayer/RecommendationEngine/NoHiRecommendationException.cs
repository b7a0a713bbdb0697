/*
 * An exception type with a parameterless constructor and one that forwards a message to Exception.
 */
using System;

namespace MobileFitting.Core.BusinessLayer.RecommendationEngine
{
	public class NoHiRecommendationException:Exception
	{
		public NoHiRecommendationException ()
		{
		}

        public NoHiRecommendationException(string message)
            : base(message)
        {
        }
	}
}
