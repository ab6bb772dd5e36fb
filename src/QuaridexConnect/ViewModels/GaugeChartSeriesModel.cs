/*
 * A plain name and integer pair with no change notification.
 */
namespace Quaridex.Connect.ViewModels
{
	public class GaugeChartSeriesModel
	{
		public string Name { get; set; }

		public int Value { get; set; }
	}
}
