using System;

namespace Host {
	// dotnet run --project host: starts at Preload and reads the commands from standard input.
	public static class Program {
		public static int Main(string[] args) {
			using (var session = new Session(Console.Out)) {
				string line;
				while (!session.quit && (line = Console.ReadLine()) != null) session.Execute(line);
			}
			return 0;
		}
	}
}
