public abstract class ObservableActivity : Activity, Observable 
{
	private Observer _observer;

	#region Observable implementation

	public virtual void Attach (Observer observer)
	{
		_observer = observer;
		_observer.setObservable (this);
	}

	public virtual void Dettach (Observer observer)
	{
		if (_observer.Equals (observer))
				_observer = null;
	}

	public virtual void notify ()
	{
		try
		{
			_observer.update (this);
		}
		catch(System.Exception e)
		{
			#if UNITY_EDITOR
			UnityEngine.Debug.LogError("Nunca debería pasar" + e.Message);
			#endif
		}
	}

	#endregion
}
