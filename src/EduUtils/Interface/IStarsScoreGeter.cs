/*
 * Contract that turns an original score into a derived score value.
 */
namespace EduUtils.Interface
{
    public interface IStarsScoreGeter
    {
        int GetScore(int originalScore);
    }
}
