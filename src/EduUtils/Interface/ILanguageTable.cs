/*
 * Contract that returns the text for a given token string.
 */
using UnityEngine.Events;

namespace EduUtils.Interface
{
	public interface ILanguageTable
	{
		string getText(string token);
	}
}
