using System;
using Vuforia;
using UnityEngine;

public class MyUserDefinedTargetEventHandler : MonoBehaviour, Observable, IUserDefinedTargetEventHandler
{
    public delegate void OnCreateMarker1();
    public OnCreateMarker1 onCreateMarker1Trigger;
    public delegate void OnRemoveMarker1();
    public OnRemoveMarker1 onRemoveMarker1Trigger;

    public delegate void OnQualityChangeEvent();
    public OnQualityChangeEvent OnQualityChange;
    
    public ImageTargetBehaviour imageTargetTemplate;

    public int mTargetCounter;

	public bool isScanning;
	

    private UserDefinedTargetBuildingBehaviour _targetBuildingBehaviour;
    private ObjectTracker _imageTracker;
	private bool _isTilted;

	private Observer _observer;
	
    public ImageTargetBuilder.FrameQuality frameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;

    DataSet _builtDataSet;
    string _targetName = "marker1";

    public void Init()
    {
        _targetBuildingBehaviour = GetComponent<UserDefinedTargetBuildingBehaviour>();
        if (_targetBuildingBehaviour != null)
        {
            _targetBuildingBehaviour.RegisterEventHandler(this);
        }
    }
    
    private void Update()
    {
        if (isScanning)
        {
    	    if(!_isTilted)
    	    {
    	        _isTilted = true;
                ClickPlayActivity.instance.ManageCaptureOptions();
    	    }
    	    if(AccelerometerActivity.instance.isTilted)
    	    {
    	        _isTilted = false;
    	    }
            StartScanning();
        }
    }

    /// <summary>
    /// 	Builds a new user-defined target from the current camera frame
    /// </summary>
    public void BuildNewTarget()
    {
        _targetBuildingBehaviour.BuildNewTarget(_targetName, imageTargetTemplate.GetSize().x);
    }
    
    
    public void StartScanning()
    {
        _targetBuildingBehaviour.StartScanning();
        isScanning = true;
    }

	public void StopScanning()
	{
		_targetBuildingBehaviour.StopScanning();
		isScanning = false;
	}

    /// <summary>
    /// 	This callback is invoked when the UserDefinedTargetBuildingBehaviour has 
    ///     successfully initialized the target building object (usually because
    ///     the user has started/restarted the camera)
    /// </summary>
    public void OnInitialized()
    {
        _imageTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();

        if (_imageTracker != null)
        {
            // Create a new dataset
            _builtDataSet = _imageTracker.CreateDataSet();

            // Activate the dataset
            _imageTracker.ActivateDataSet(_builtDataSet);
        }
        
    }


    /// <summary>
    /// Handles the frame quality changes
    /// while the new target is being built
    /// </summary>
    public void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality _frameQuality)
    {
        frameQuality = _frameQuality;
        if(OnQualityChange != null)
        {
            OnQualityChange();
        }
    }


    private void RemoveTrackable()
    {
        var trackables = _builtDataSet.GetTrackables();
        Trackable oldest = null;
        // Determine which is the oldest one destroy it first
        foreach (Trackable trackable in trackables)
        {
            if (oldest == null || trackable.ID < oldest.ID)
            {
                oldest = trackable;
            }
        }

        if (oldest != null)
        {
            Debug.Log("Destroying oldest trackable in UDT dataset: " + oldest.Name);
            _builtDataSet.Destroy(oldest, true);
        }
    }
    
    public void DeleteUDTMarker()
    {
        ClickPlayActivity.instance.isMarkerDefined = false;
        notify();
        if(onRemoveMarker1Trigger != null)
        {
            onRemoveMarker1Trigger();
        }
        // Deactivate the target builder dataset to save changes
        _imageTracker.DeactivateDataSet(_builtDataSet);
        
        // Remove the oldest target that was defined
        RemoveTrackable();

        _imageTracker.ActivateDataSet(_builtDataSet);
        
        frameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;
        
        ClickPlayActivity.instance.ManageCaptureOptions();
        
        StartScanning();
    }
    
    /// <summary>
    /// 	This callback is invoked when a new user-defined target template has been created.
    ///     The callback provides a reference to the target that was created by the target builder.
    /// </summary>
    public void OnNewTrackableSource(TrackableSource trackableSource)
    {
    	_imageTracker.DeactivateDataSet(_builtDataSet);
    	RemoveTrackable();

        // Create the new Trackable in the Dataset using a copied source (reclaimed later on)
        ImageTargetBehaviour imageTargetCopy =
            (ImageTargetBehaviour)Instantiate(imageTargetTemplate);
        imageTargetCopy.gameObject.name = _targetName;

        // Add the duplicated Trackable and set it to be the child of the TargetBuilder
        _builtDataSet.CreateTrackable(trackableSource,
                                      imageTargetCopy.gameObject);

        //Activate modified data set
        _imageTracker.ActivateDataSet(_builtDataSet);

        //Notify observers
        notify();
        
        if(onCreateMarker1Trigger != null)
        {
            onCreateMarker1Trigger();
        }
        
        StopScanning();
    }

    public virtual void Attach(Observer observer) 
	{
		_observer = observer;
		_observer.setObservable (this);
	}
 
	public virtual void Dettach(Observer observer) 
	{
		if(_observer.Equals(observer))
			_observer = null;
	}

	public virtual void notify() 
	{
		if (_observer != null) 
		{
			try 
			{
				_observer.update (null);
			} 
			catch (Exception) 
			{
			}
		}
	}  
}
