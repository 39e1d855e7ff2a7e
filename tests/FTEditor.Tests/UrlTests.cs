/*
 * Checks loading text and meta from an address. A small in-process HTTP server serves a fixed body
 * at /data and 404 elsewhere, file URIs cover local loading, and a failed load must leave the
 * loaded text and meta in place. The URL form's OK rule and the About box's version label and link
 * are also checked, the link through an xdg-open script written to the test folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>Open text/meta from URL (TUrlForm + TEditEngine) and the About box links.</summary>
	public class UrlTests : EditorFixture
	{
		private const string MetaXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><FieldedText Culture=\"de-DE\" DelimiterChar=\";\"><Field Name=\"A\"/><Field Name=\"B\"/></FieldedText>";
		private const string TextContents = "Zoë;1\r\nAnna;2\r\n";

		/// <summary>Serves one body at http://127.0.0.1:port/ (404 for other paths) until disposed.</summary>
		private sealed class LocalServer : IDisposable
		{
			private readonly HttpListener FListener = new HttpListener();
			private readonly Thread FThread;
			public readonly string Url;

			public LocalServer(string body)
			{
				// Binding port 0 lets the system choose a free port; the probe is stopped so the
				// HTTP listener can bind that port.
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				Url = "http://127.0.0.1:" + port + "/";
				FListener.Prefixes.Add(Url);
				FListener.Start();
				FThread = new Thread(() =>
				{
					try
					{
						while (FListener.IsListening)
						{
							HttpListenerContext context = FListener.GetContext();
							// The body is sent as UTF-8, so "Zoë" arrives with a two-byte
							// character, and the text test checks it is decoded back.
							byte[] data = Encoding.UTF8.GetBytes(body);
							if (context.Request.Url.AbsolutePath != "/data")
								context.Response.StatusCode = 404;
							else
								context.Response.OutputStream.Write(data, 0, data.Length);
							// Closing the response ends each request, 404s included, so the client
							// gets a complete reply.
							context.Response.Close();
						}
					}
					catch (Exception)
					{
						// listener stopped
					}
				});
				// A background thread cannot keep the test process alive.
				FThread.IsBackground = true;
				FThread.Start();
			}

			public void Dispose()
			{
				// Stopping the listener makes the pending GetContext throw, which ends the loop
				// through the catch; Join waits at most five seconds.
				FListener.Stop();
				FListener.Close();
				FThread.Join(5000);
			}
		}

		[Fact]
		public void UrlFormOkEnabledOnlyForChangedNonEmptyAddress()
		{
			TUrlForm form = new TUrlForm(null);
			try
			{
				// Nothing has been typed yet, so OK is disabled; an explicitly empty text keeps it
				// disabled.
				form.OkAction.Update();
				Assert.False(form.OkAction.Enabled);
				form.UrlEdit.Text = "";
				form.OkAction.Update();
				Assert.False(form.OkAction.Enabled);
				form.UrlEdit.Text = "file:///tmp/a.txt";
				form.OkAction.Update();
				Assert.True(form.OkAction.Enabled);
				Assert.True(form.OkButton.Enabled);
				Assert.Equal("file:///tmp/a.txt", form.Url);
			}
			finally
			{
				form.Release();
			}
		}

		[Fact]
		public void OpenTextFromUrl()
		{
			TEditEngine engine = NewEngine();
			using (LocalServer server = new LocalServer(TextContents))
				engine.OpenTextFromUrl(server.Url + "data");
			Assert.Equal(TextContents, engine.Text);
			// A URL load sets no file path and does not mark the text modified.
			Assert.Equal("", engine.TextFilePath);
			Assert.False(engine.TextModified);
			// A file URI goes through the same method and replaces the text.
			engine.OpenTextFromUrl(new Uri(WriteFile("data.txt", "x,1")).AbsoluteUri);
			Assert.Equal("x,1", engine.Text);
		}

		[Fact]
		public void OpenMetaFromUrlTakesFileCulture()
		{
			TEditEngine engine = NewEngine();
			// With the display culture taken from the file, loading the meta must set it from the
			// Culture attribute.
			Torlanor.FTEditor.Units.Configuration.Self.DisplayCultureType = TDisplayCultureType.dcFile;
			using (LocalServer server = new LocalServer(MetaXml))
				engine.OpenMetaFromUrl(server.Url + "data");
			// Properties come back typed, so the delimiter compares as a char.
			Assert.Equal(';', engine.get_Properties("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta));
			Assert.Equal("de-DE", engine.DisplayCulture.Name);
			Assert.False(engine.MetaModified);
			engine.OpenMetaFromUrl(new Uri(WriteFile("data.ftm", MetaXml.Replace(';', '|'))).AbsoluteUri);
			Assert.Equal('|', engine.get_Properties("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta));
		}

		[Fact]
		public void UnreachableUrlLeavesTextAndMetaAsTheyWere()
		{
			TEditEngine engine = NewEngine();
			using (LocalServer server = new LocalServer(TextContents))
			{
				engine.OpenTextFromUrl(server.Url + "data");
				// For text, the 404 reaches the caller as a WebException; a meta load reports it
				// as a meta-load error.
				Assert.Throws<WebException>(() => engine.OpenTextFromUrl(server.Url + "missing"));
				EFieldedText error = Assert.Throws<EFieldedText>(() => engine.OpenMetaFromUrl(server.Url + "missing"));
				Assert.Equal(TFieldedTextErrorCode.ftecMetaLoad, error.ErrorCode);
			}
			Assert.Equal(TextContents, engine.Text);
			// The first text and the default comma delimiter show that neither failed load changed
			// anything.
			Assert.Equal(',', engine.get_Properties("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta));
		}

		[Fact]
		public void AboutShowsVersionAndLinkGoesToBrowser()
		{
			string log = Path.Combine(Folder, "log");
			// The script writes its first argument to a temporary name and then renames it, so the
			// log file appears only when complete.
			string script = WriteFile("xdg-open", "#!/bin/sh\necho \"$1\" > " + log + ".tmp; mv " + log + ".tmp " + log + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
			string oldPath = Environment.GetEnvironmentVariable("PATH");
			// The test folder is put first on PATH so that the link click runs this script.
			Environment.SetEnvironmentVariable("PATH", Folder + ":" + oldPath);
			TAboutForm form = new TAboutForm(null);
			try
			{
				Assert.False(String.IsNullOrEmpty(TCommon.VersionString));
				Assert.Equal("Version: " + TCommon.VersionString, form.VersionLabel.Caption);

				form.TorlanorFTEditorLinkLabel.OnClick(form.TorlanorFTEditorLinkLabel);
				// Waits up to 100 × 50 ms, five seconds, for the script to run.
				for (int i = 0; i < 100 && !File.Exists(log); i++)
					Thread.Sleep(50);
				Assert.Equal("http://www.torlanor.example/FieldedTextEditor.html", File.ReadAllText(log).Trim());
			}
			finally
			{
				form.Release();
				// PATH is restored even if an assertion fails.
				Environment.SetEnvironmentVariable("PATH", oldPath);
			}
		}
	}
}
