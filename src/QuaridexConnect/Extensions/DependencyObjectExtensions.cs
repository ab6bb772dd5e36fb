/*
 * A recursive depth-first walk of the visual tree that collects every descendant of type T in
 * pre-order. The starting object itself is not included, and a null start yields an empty
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Quaridex.Connect.Extensions
{
	public static class DependencyObjectExtensions
	{
		public static IEnumerable<T> GetChildOfType<T>(this DependencyObject dependencyObject) where T : DependencyObject
		{
			if (dependencyObject == null)
			{
				return Enumerable.Empty<T>();
			}

			var returnValue = new List<T>();
			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
			{
				var child = VisualTreeHelper.GetChild(dependencyObject, i);
				if (child is T childType)
				{
					returnValue.Add(childType);
				}

				// The walk also recurses below matching children, so nested T instances are all
				// returned.
				returnValue.AddRange(GetChildOfType<T>(child));
			}

			return returnValue;
		}
	}
}
