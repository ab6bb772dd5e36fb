/*
 * A Button subclass that adds three string dependency properties: Title, SubTitle and IconPath.
 * Styles and templates can bind to them. It adds no behaviour beyond storing those values.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quaridex.Connect.Controls
{
	/// <summary>
	/// Each CLR wrapper only forwards to GetValue and SetValue. Bindings and style setters act on
	/// the registered properties directly, without calling the wrappers.
	/// </summary>
	public class SimulationButton : Button
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
			"Title", typeof (string), typeof (SimulationButton), new PropertyMetadata(default(string)));

		public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register(
			"SubTitle", typeof (string), typeof (SimulationButton), new PropertyMetadata(default(string)));

		public static readonly DependencyProperty IconPathProperty = DependencyProperty.Register(
			"IconPath", typeof (string), typeof (SimulationButton), new PropertyMetadata(default(string)));

		public string Title
		{
			get { return (string) GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public string SubTitle
		{
			get { return (string) GetValue(SubTitleProperty); }
			set { SetValue(SubTitleProperty, value); }
		}

		public string IconPath
		{
			get { return (string) GetValue(IconPathProperty); }
			set { SetValue(IconPathProperty, value); }
		}
	}
}
