/*
 * A WPF gauge control turns a Value and a MaximumValue into a two-slice percentage series and sets
 * it as its own DataContext, so the XAML binds to that collection. Each property's change callback
 * reads the other property's current value and rebuilds the series. The result is therefore the
 * same whichever property is set last.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Quaridex.Connect.ViewModels;

namespace Quaridex.Connect.Controls
{
	/// <summary>
	/// Interaction logic for GaugeControl.xaml
	/// </summary>
	public partial class GaugeControl
	{
		public static readonly DependencyProperty ShortLabelProperty = DependencyProperty.Register(
			"ShortLabel", typeof (string), typeof (GaugeControl), new PropertyMetadata(default(string)));

		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
			"Label", typeof (string), typeof (GaugeControl), new PropertyMetadata(default(string)));

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
			"Value", typeof(object), typeof(GaugeControl),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, ValueChanged));


		/// <summary>
		/// The default of 0 means no slices are produced until a positive maximum is set.
		/// </summary>
		public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(
			"MaximumValue", typeof (int), typeof (GaugeControl), new PropertyMetadata(0, MaximumValueChanged));

		public GaugeControl()
		{
			InitializeComponent();
		}


		public string ShortLabel
		{
			get { return (string)GetValue(ShortLabelProperty); }
			set { SetValue(ShortLabelProperty, value); }
		}

		public string Label
		{
			get { return (string) GetValue(LabelProperty); }
			set { SetValue(LabelProperty, value); }
		}

		public object Value
		{
			get { return GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public int MaximumValue
		{
			get { return (int)GetValue(MaximumValueProperty); }
			set { SetValue(MaximumValueProperty, value); }
		}

		private static void ValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			var gauge = (GaugeControl) dependencyObject;
			// This recomputes even while MaximumValue is still 0. In that case CalculateSeries
			// returns an empty collection.
			gauge.DataContext = CalculateSeries(e.NewValue, (int) dependencyObject.GetValue(MaximumValueProperty));
		}

		private static void MaximumValueChanged(DependencyObject dependencyObject,
			DependencyPropertyChangedEventArgs e)
		{
			var maximum = (int) e.NewValue;

			// A zero or negative maximum returns early and leaves the existing DataContext in
			// place. A null Value does not return early here.
			if (maximum <= 0)
			{
				return;
			}

			var gauge = (GaugeControl)dependencyObject;
			gauge.DataContext = CalculateSeries(dependencyObject.GetValue(ValueProperty), maximum);
		}

		private static ObservableCollection<GaugeChartSeriesModel> CalculateSeries(object value, int maximumValue)
		{
			var series = new ObservableCollection<GaugeChartSeriesModel>();
			// A null value or a non-positive maximum yields an empty collection, so the chart
			// draws nothing.
			if (value != null && maximumValue > 0)
			{
				// For example, 37 of 80 is 46.25, which rounds to 46, leaving Empty at 54. A
				// midpoint such as 1 of 8 (12.5) rounds away from zero to 13. Nothing is clamped,
				// so 120 of 100 gives 120 and -20.
				var percentageValue =
					(int) Math.Round(Convert.ToDouble(value) / maximumValue * 100, MidpointRounding.AwayFromZero);
				series.Add(new GaugeChartSeriesModel{Name = "Value", Value = percentageValue});
				series.Add(new GaugeChartSeriesModel{Name = "Empty", Value = 100 - percentageValue});
			}

			return series;
		}
	}
}
