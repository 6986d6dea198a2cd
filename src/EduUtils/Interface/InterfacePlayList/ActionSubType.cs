/*
 * Subtypes that qualify a play-list action, such as a part, a game intro or a difficulty choice.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public enum ActionSubType
    {
        NONE,
        PART,
        GAME_INTRO,
        GAME_DIFICULTY,
        NON_VISUAL,
        NONE_BLOCKING_OUTRO
    }
}
