/*
 * Connects the main window to a SerialPortManager. The port list holds the serial port names found
 * when the window is built. Connect and disconnect clicks drive the manager, and each simulation
 * button sends its Tag string as a command. Received data is stored in a TestViewModel that
 * CurrentStatus displays.
 */
using System;
using System.IO.Ports;
using System.Windows;
using Quaridex.Connect.Controls;
using Quaridex.Connect.Core;
using Quaridex.Connect.Core.Providers;
using Quaridex.Connect.Extensions;
using Quaridex.Connect.Resources;
using Quaridex.Connect.ViewModels;

namespace Quaridex.Connect
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		private readonly SerialPortManager serialPortManager = new SerialPortManager(new SettingsProvider());
		private readonly TestViewModel testViewModel = new TestViewModel();

		public MainWindow()
		{
			InitializeComponent();

			PortsComboBox.ItemsSource = SerialPort.GetPortNames();
			CurrentStatus.Data = testViewModel;
			serialPortManager.DataReceived += data => testViewModel.Result = data;
			Loaded += (sender, args) => UpdateSimulationButtons();
			Closed += (sender, args) => serialPortManager.Dispose();
		}

		private void ConnectClick(object sender, RoutedEventArgs e)
		{
			var port = PortsComboBox.SelectedItem as string;
			if (port == null)
			{
				MessageBox.Show(Labels.ComboBox_SelectedPort_Empty);
				return;
			}

			try
			{
				serialPortManager.Connect(port);
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
			// This runs even after a failed connect, so the buttons always match IsConnected
			// whatever the outcome.
			UpdateSimulationButtons();
		}

		private void DisconnectClick(object sender, RoutedEventArgs e)
		{
			serialPortManager.Disconnect();
			UpdateSimulationButtons();
		}

		private void SimulationButtonClick(object sender, RoutedEventArgs e)
		{
			serialPortManager.SendCommand((string) ((SimulationButton) sender).Tag);
		}

		/// <summary>
		/// Sets every SimulationButton under the window to the manager's IsConnected state. It runs
		/// on Loaded and after each connect or disconnect attempt.
		/// </summary>
		private void UpdateSimulationButtons()
		{
			foreach (var button in this.GetChildOfType<SimulationButton>())
			{
				button.IsEnabled = serialPortManager.IsConnected;
			}
		}
	}
}
