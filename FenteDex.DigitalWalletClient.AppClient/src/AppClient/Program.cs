/*
 * Runs AppWindow as the main form on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;
using FenteDex.DigitalWalletClient.App;

namespace FenteDex.DigitalWalletClient.AppClient;

internal static class Program
{
	[STAThread]
	private static void Main()
	{
		Application.Run(new AppWindow());
	}
}
