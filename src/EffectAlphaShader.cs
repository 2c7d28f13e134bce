/*
 * Blinks the alpha of a mesh's materials a fixed number of times. Awake keeps only the materials
 * whose shader name matches one value. StartEffectOpacity resets the alpha to 0 and arms the loop.
 * Update then ramps the alpha up and down each frame and sends each value through SetOpacity to
 * the kept materials' "_alpha" float.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectAlphaShader : MonoBehaviour {

    /// <summary>
    /// Filled once in Awake; it stays empty when there is no MeshRenderer or no material matches,
    /// and then SetOpacity changes nothing.
    /// </summary>
    private List<Material> _listMaterials;
    private string _nameAlphaParam = "_alpha";
    private int _maxSteps = 3;
    private float _currentOpacity;
    private bool _updateOpacity;
    private bool _fadeIn;
    private int _step;

    void Awake()
    {
        MeshRenderer meshRendererObject = this.GetComponent<MeshRenderer>();
        _listMaterials = new List<Material>();
        if (meshRendererObject != null)
        {
            for (int i = 0; i < meshRendererObject.materials.Length; i++)
            {
                if (meshRendererObject.materials[i].shader.name == "fenvidex/test")
                {
                    _listMaterials.Add(meshRendererObject.materials[i]);
                }
            }
 
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (_updateOpacity)
        {
            if (_fadeIn)
            {
                // At 2 units per second each ramp takes about half a second; _step counts only the
                // fade-ins that reach 1.
                _currentOpacity += 2 * Time.deltaTime;
                if (_currentOpacity >= 1)
                {
                    _currentOpacity = 1;
                    _fadeIn = false;
                    _step++;
                }
                    
            }
            else
            {
                _currentOpacity -= 2 * Time.deltaTime;
                if (_currentOpacity <= 0)
                {
                    _currentOpacity = 0;
                    _fadeIn = true;
                }
                    
            }
            this.SetOpacity(_currentOpacity);
            // With _maxSteps at 3 the loop stops right after the third peak, so the effect ends
            // fully opaque at 1 rather than at 0.
            if(_step == _maxSteps)
                _updateOpacity = false;
        }
	}

    public void SetOpacity(float valueOpacity)
    {
        // Clamping keeps a caller's out-of-range value, such as 1.4 or -0.2, inside 0 to 1.
        float currentValueOpacity = Mathf.Clamp(valueOpacity, 0.0f, 1.0f);

        if (_listMaterials != null)
        {
            for (int i = 0; i < _listMaterials.Count; i++)
            {
                _listMaterials[i].SetFloat(_nameAlphaParam, currentValueOpacity);
            }
        }
    }

    public void StartEffectOpacity()
    {
        _currentOpacity = 0.0f;
        this.SetOpacity(_currentOpacity);
        _step = 0;
        _fadeIn = true;
        _updateOpacity = true;
    }
}
