namespace EduUtils.GameUtil
{
    /// <summary>
    /// Hands out the candy elements of a match game.
    /// </summary>
    public abstract class ICandyGenerator
    {
        public abstract CrushCandyElement getElement();
    }
}
