using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The save. A key keeps one number: set as int it reads back as long, and the other way.
/// The first use on a device with no save writes the starting save.
/// </summary>
public class PrefManager {

	private static readonly PrefManager manager = new PrefManager ();

	public static PrefManager instance {
		get {
			if (!ObscuredPrefs.HasKey ("currStage")) {
				manager.writeStartingSave ();
			}
			return manager;
		}
	}

	private void writeStartingSave(){
		setIntValue ("challengeStage", 1);
		setIntValue ("healthLevel", 1);
		setIntValue ("attackLevel", 1);
		setIntValue ("dragRangeLevel", 1);
		setIntValue ("sword0", 1);
		setIntValue ("currentSword", 0);
		setIntValue ("character0", 1);
		setIntValue ("currentCharacter", 0);
		setIntValue ("bgmOn", 1);
		setIntValue ("effectOn", 1);
		setIntValue ("currStage", 1);
	}

	public int getIntValue(string key){
		return ObscuredPrefs.GetInt (key, (int)ObscuredPrefs.GetLong (key));
	}

	public void setIntValue(string key, int value){
		ObscuredPrefs.SetInt (key, value);
	}

	public void addIntValue(string key, int value){
		setIntValue (key, getIntValue (key) + value);
	}

	public long getLongValue(string key){
		return ObscuredPrefs.GetLong (key, ObscuredPrefs.GetInt (key));
	}

	public void setLongValue(string key, long value){
		ObscuredPrefs.SetLong (key, value);
	}

	public void subtractLongValue(string key, long value){
		setLongValue (key, getLongValue (key) - value);
	}
}
