/// <summary>
/// Subject side of an observer pattern: observers are attached or detached, and notify informs
/// them.
/// </summary>
public interface Observable {

	   void Attach( Observer observer); //Attach an observer
	   void Dettach( Observer observer); // Dettach an observer
	   void notify();
}
