/*
 * Output identifiers carry only a key line and a version line, in the same order the base class
 * reads and writes them.
 */
using System.IO;

namespace TELTATRO.LiveHelpKeyKit
{
	public abstract class LiveHelpOutputId: LiveHelpBaseId
	{
		public LiveHelpOutputId()
		{
		}
		protected override void ReadData(StringReader sr)
		{
			this.mKey = sr.ReadLine();
			this.mVersion = sr.ReadLine();
		}
		protected override void WriteData(StreamWriter w)
		{
			w.WriteLine(this.mKey);
			w.WriteLine(this.mVersion);
		}
	}
}
