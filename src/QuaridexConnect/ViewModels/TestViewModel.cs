/*
 * Holds the latest result string and raises PropertyChanged for Result on every assignment, even
 * if the value is unchanged.
 */
using System.ComponentModel;

namespace Quaridex.Connect.ViewModels
{
	public class TestViewModel : INotifyPropertyChanged
	{
		private string result;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Result
		{
			get { return result; }
			set
			{
				result = value;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Result)));
			}
		}
	}
}
