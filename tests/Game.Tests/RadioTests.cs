/*
 * Checks the radio text: one message at a time, drawn five times with its picture, followed by the
 * next after its time, then cleared. Pausing hides it, and resuming brings back the message that
 * was current.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RadioTests : SceneTest
{
	[Fact]
	public void MessagesShowInTurnForTenStepsACharacterOutlinedWithTheirPictures()
	{
		GameObject go = Obj("Text");
		AudioSource audio = go.AddComponent<AudioSource>();
		go.AddComponent<NaviText1>();
		Texture2D picture = new Texture2D(1, 1);
		go.BroadcastMessage("showGUIs", new Texture[] { picture, null });
		go.BroadcastMessage("showTexts", new[] { "ab", "cde" });
		Host.Frame();
		// Four copies at ±1 offsets around (240, 160) are drawn in black, and the fifth in yellow
		// is drawn on top. drawn[0] is the picture.
		Assert.Equal(new[] { "ab", "ab", "ab", "ab", "ab" }, Labels());
		Assert.Equal(new[] { 239f, 241f, 240f, 240f, 240f }, GUI.drawn.Skip(1).Take(5).Select(d => d.rect.x));
		Assert.Equal(new[] { 160f, 160f, 159f, 161f, 160f }, GUI.drawn.Skip(1).Take(5).Select(d => d.rect.y));
		Assert.Equal(Color.black, GUI.drawn[4].color);
		Assert.Equal(Color.yellow, GUI.drawn[5].color);
		Assert.Equal(picture, GUI.drawn[0].texture);
		// "ab" holds for 0.4 s and "cde" for 0.6 s, 0.2 s per character.
		Host.Run(0.4f);
		Assert.Equal("ab", Labels()[0]);
		Host.Frame();
		Assert.Equal("cde", Labels()[0]);
		// The second message has a null picture, so only its five labels are drawn.
		Assert.Equal(5, GUI.drawn.Count);
		Host.Run(0.6f);
		Assert.Equal("cde", Labels()[0]);
		Host.Frame();
		Assert.Empty(Labels());
		// One sound plays per message.
		Assert.Equal(2, audio.playCount);

		go.BroadcastMessage("showTexts", new[] { "ab", "cde" });
		Host.Frame();
		go.BroadcastMessage("PauseNow");
		Host.Run(1);
		Assert.Empty(Labels());
		go.BroadcastMessage("ResumeNow");
		Host.Frame();
		Assert.Equal("cde", Labels()[0]);
		go.BroadcastMessage("showTexts", new[] { "xy", "z" });
		Host.Run(0.7f);
		Assert.Equal("xy", Labels()[0]);
	}
}
