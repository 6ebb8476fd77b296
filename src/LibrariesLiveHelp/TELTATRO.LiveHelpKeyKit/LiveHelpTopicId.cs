/*
 * Extends the encrypted payload with a topic line and an optional title line marked by a prefix,
 * keeping the same fixed order for writing and reading.
 */
using System;
using System.IO;

namespace TELTATRO.LiveHelpKeyKit
{
	public abstract class LiveHelpTopicId: LiveHelpBaseId
	{
		protected string mTopic;
		protected string mTitle;

		public LiveHelpTopicId()
		{
		}
		protected override void ReadData(StringReader sr)
		{
			this.mKey = sr.ReadLine();
			this.mVersion = sr.ReadLine();
			this.mTopic = sr.ReadLine();
			string st;

			// Scans every remaining line, so the title is found wherever it sits and the last
			// match wins; lines without the prefix, such as the trailing zero fill, are ignored.
			while ((st = sr.ReadLine()) != null)
			{
				if (st.StartsWith("TopicTitle:"))
				{
					this.mTitle = st.Substring("TopicTitle:".Length);
				}
			}
		}
		protected override void WriteData(StreamWriter w)
		{
			w.WriteLine(this.mKey);
			w.WriteLine(this.mVersion);
			w.WriteLine(this.mTopic);
			if (this.mTitle != null)
			{
				w.WriteLine("TopicTitle:" + this.mTitle);
			}
		}
	}
}
