using System.Collections.Generic;

namespace MacroRecorder
{
	/// <summary>
	/// The commands of a macro being played, in order
	/// </summary>
	public class MacroCommandsCollection : List<MacroCommand>
	{
		public PlaybackForm PlaybackForm { get; private set; }

		public MacroCommandsCollection(PlaybackForm playbackForm, IEnumerable<MacroCommand> commands)
			: base(commands)
		{
			PlaybackForm = playbackForm;
			foreach(MacroCommand command in this)
				command.PlayList = this;
		}
	}
}
