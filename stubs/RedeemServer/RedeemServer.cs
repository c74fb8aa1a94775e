// Stand-in for the game's redeem-code web service: a small HTTP server on 127.0.0.1 answering GET ...?code=X with the
// value a codes file gives X (one "CODE VALUE" pair a line, e.g. "AB12C 500" or "EXPRD -1"), or 0 when unknown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class RedeemServer : IDisposable {
	private const int MaxCodesFileBytes = 1 << 20;

	private readonly HttpListener listener;
	private readonly string codesFile;
	private readonly Task loop;
	private int disposed;

	private RedeemServer(HttpListener listener, string codesFile, int port) {
		this.listener = listener;
		this.codesFile = codesFile;
		Url = "http://127.0.0.1:" + port + "/redeem?";
		loop = Task.Run(Serve);
	}

	/// <summary>Where the game asks: append "code=X".</summary>
	public string Url { get; private set; }

	/// <summary>Starts serving codesFile (read again on every request) on the given port, or a free one when 0.</summary>
	public static RedeemServer Start(string codesFile, int port = 0) {
		if (codesFile == null) {
			throw new ArgumentNullException(nameof(codesFile));
		}
		for (int attempt = 0; ; attempt++) {
			int chosen = port != 0 ? port : FreePort();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
			try {
				listener.Start();
				return new RedeemServer(listener, Path.GetFullPath(codesFile), chosen);
			} catch (HttpListenerException) when (port == 0 && attempt < 5) {
				listener.Close();
			}
		}
	}

	/// <summary>The value for code (letters compared without case), 0 when the file lacks it or cannot be read.</summary>
	long Lookup(string code) {
		if (string.IsNullOrEmpty(code)) {
			return 0;
		}
		try {
			FileInfo info = new FileInfo(codesFile);
			if (!info.Exists || info.Length > MaxCodesFileBytes) {
				return 0;
			}
			foreach (string line in File.ReadLines(codesFile)) {
				string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length >= 2 && string.Equals(parts[0], code, StringComparison.OrdinalIgnoreCase)
					&& long.TryParse(parts[1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long value)) {
					return value;
				}
			}
		} catch (IOException) {
		} catch (UnauthorizedAccessException) {
		}
		return 0;
	}

	public void Dispose() {
		if (Interlocked.Exchange(ref disposed, 1) != 0) {
			return;
		}
		try {
			listener.Stop();
		} catch (ObjectDisposedException) {
		}
		try {
			loop.Wait(TimeSpan.FromSeconds(5));
		} catch (AggregateException) {
		}
		listener.Close();
	}

	// One request at a time until Dispose stops the listener.
	private async Task Serve() {
		while (Volatile.Read(ref disposed) == 0) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync().ConfigureAwait(false);
			} catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) {
				return;
			}
			try {
				Answer(context);
			} catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException) {
			}
		}
	}

	private void Answer(HttpListenerContext context) {
		HttpListenerResponse response = context.Response;
		string body;
		if (context.Request.HttpMethod != "GET") {
			response.StatusCode = 405;
			body = "GET only";
		} else {
			string code = context.Request.QueryString["code"];
			body = Lookup(code == null ? null : code.Trim()).ToString(CultureInfo.InvariantCulture);
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		response.ContentType = "text/plain; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}

	private static int FreePort() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		try {
			return ((IPEndPoint)probe.LocalEndpoint).Port;
		} finally {
			probe.Stop();
		}
	}
}
