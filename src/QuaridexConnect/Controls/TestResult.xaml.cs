/*
 * A control that shows a TestViewModel through its Data dependency property. Once the control has
 * loaded, any PropertyChanged from the view model is marshalled to the UI dispatcher. There it is
 * re-raised as a Data change so that bindings refresh.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Quaridex.Connect.ViewModels;

namespace Quaridex.Connect.Controls
{
	/// <summary>
	/// Interaction logic for TestResult.xaml
	/// </summary>
	public partial class TestResult
	{
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
			"Data", typeof (TestViewModel), typeof (TestResult), new PropertyMetadata(default(TestViewModel)));

		public TestResult()
		{
			InitializeComponent();

			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Data must already be set when Loaded fires, or this dereference throws. Only the
			// view model present at load is subscribed, so a later Data assignment gets no
			// handler.
			Data.PropertyChanged += (s, a) =>
				Dispatcher.Invoke(DispatcherPriority.Normal,	new System.Action(() =>
				{
					var value = GetValue(DataProperty);
					OnPropertyChanged(new DependencyPropertyChangedEventArgs(DataProperty, value, value));
				}));
		}

		public TestViewModel Data
		{
			get { return (TestViewModel)GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}
	}
}
