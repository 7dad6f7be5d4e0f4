/// <summary>
/// Sets animator parameters on a character, whether it has one animator or several layers.
/// </summary>
public interface ICharacterAnimation {
	void SetBool(string name, bool value);
	void SetFloat(string name, float value);
	void SetInteger(string name, int value);
}
