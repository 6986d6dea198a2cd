/*
 * Contract for a rule that blocks values from random selection and counts the values left.
 */
namespace EduUtils.GameUtil
{
	public interface IRandomizerRule<T> 
	{
	    bool IsBlocked(T arg);
	    void addBlock(T arg);
	    void removeBlock(T arg);
		T getLastBlock();
		
		bool hasNumbersLeft();
  		int getNumbersLeft();

		void Reset();
	}
}
