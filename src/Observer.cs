/// <summary>
/// Receives updates from an Observable, optionally with a data object, and can be given its
/// subject.
/// </summary>
public interface Observer {

			void update(object obj=null);
			void setObservable(Observable observable);
}
