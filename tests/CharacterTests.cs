/*
 * Drives the character screen through Play's command strings and checks what it shows and stores:
 * name and type for owned and locked characters, the choice saved in currentCharacter before the
 * lobby loads, a locked choice refused, and the loading screen shown for two seconds after
 * restore.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : Play
{
	static UISprite Art(int i) { return GameObject.Find("Character" + i).GetComponentInChildren<UISprite>(); }

	[Fact]
	public void OwnedCharactersAreNamedWithTheirTypeLockedOnesHidden()
	{
		Do("pref character2 1", "scene VerticalScroll");
		Assert.Equal("Samurai", Text("CharacterName"));
		Assert.Equal("NORMAL", Text("CharacterType"));
		Do("tap Character2 OnClick");
		Assert.Equal("Ronin", Text("CharacterName"));
		Assert.Equal("UNIQUE", Text("CharacterType"));
		Assert.True(Shown("SelectButton"));
		Assert.Equal(Color.white, Art(2).color);
		Do("tap Character4 OnClick");
		Assert.Equal("???", Text("CharacterName"));
		Assert.Equal("LEGEND", Text("CharacterType"));
		Assert.False(Shown("SelectButton"));
		Assert.Equal(Color.black, Art(4).color);
		// The picked locked character is expected at scale 1.3, and the one picked before it is
		// expected back at 1.
		Assert.Equal(1.3f, GameObject.Find("Character4").transform.localScale.x, 3);
		Assert.Equal(1f, GameObject.Find("Character2").transform.localScale.x, 3);
	}

	[Fact]
	public void SelectingAnOwnedCharacterKeepsItAndGoesHome()
	{
		Do("pref character1 1", "scene VerticalScroll", "tap Character1 OnClick", "tap CharacterScreen selectCharacter");
		Assert.Equal(1, Pref("currentCharacter"));
		Assert.Equal("lobby", Application.loadedLevelName);
		// With didTutorial set, the lobby's play goes on, and two seconds later the player sprite
		// carries the chosen character's name.
		Do("pref didTutorial 1", "tap Lobby goInGameScene", "wait 2");
		Assert.Equal("character1", GameObject.Find("PlayerSprite").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void ALockedCharacterIsNotSelected()
	{
		Do("scene VerticalScroll", "tap Character3 OnClick", "tap CharacterScreen selectCharacter");
		Assert.Equal(0, Pref("currentCharacter"));
		Assert.Equal("VerticalScroll", Application.loadedLevelName);
	}

	[Fact]
	public void RestoreShowsTheLoadingForTwoSeconds()
	{
		// The checks at 1.8 and 2.1 seconds fall on either side of two seconds.
		Do("scene VerticalScroll", "tap CharacterScreen restoreCharacter", "wait 1.8");
		Assert.True(Shown("Loading"));
		Do("wait 0.3");
		Assert.False(Shown("Loading"));
	}
}
