/*
 * A draggable quiz answer that, when released, passes its key to the drop target and updates
 * labels according to AsociationQuizActivity's current question type. For most types, a target's
 * AsociationContainer records whether the key matches. For PLANETS_COMPOSITION, targets collect
 * several keys in an AsociationContainerList, and the item remembers its last surface so it can
 * take its key out of that list when moved. Dragging is refused while
 * QuizActivity.instance._bCheckQuiz is set, and the UIAnchor is turned off when a drag starts and
 * back on at release in the cases below.
 */
using UnityEngine;

public class AsociationQuizDragDropItem : UIDragDropItem
{
    public string KeyDragItem = string.Empty;
    private QuizAsociationGUI _quizAsociationGUI;
    private GameObject _currentSurface;

    void Awake()
    {
        // Found by scene path in Awake, so that GUI object must exist when the item wakes.
        _quizAsociationGUI = GameObject.Find("/UI Root/Camera/AsociationQuizGUI").GetComponent<QuizAsociationGUI>();
    }

    protected override void StartDragging()
    {
        // While the quiz is being checked, base.StartDragging is skipped, so the item cannot be
        // picked up.
        if (!QuizActivity.instance._bCheckQuiz)
        {
            base.StartDragging();
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        if (AsociationQuizActivity.instance._asociationQuestionType != AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION)
        {
            // Non-composition types always turn back on the anchor that OnDragDropStart turned
            // off.
            transform.GetComponent<UIAnchor>().enabled = true;
        }

        if (surface != null)
        {
            // A release on "UI Root" counts as dropping the item outside any target and is handled
            // in the else branch.
            if (surface.name != "UI Root")
            {
                if (AsociationQuizActivity.instance._asociationQuestionType != AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION)
                {
                    transform.GetComponent<UIAnchor>().enabled = true;
                    // A single-answer container keeps only the result of the last drop, so a wrong
                    // item dropped after a right one sets IsCorrect back to false.
                    AsociationContainer container = surface.GetComponent<AsociationContainer>();
                    if (container != null)
                    {
                        container.CheckCorrect(KeyDragItem);
                    }
                }
                else
                {
                    // Composition targets collect keys; AddOption ignores a key that is already
                    // there.
                    AsociationContainerList listContainer = surface.GetComponent<AsociationContainerList>();
                    if (listContainer != null)
                    {
                        listContainer.AddOption(KeyDragItem);
                    }
                }

                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.EARTH_LAYERS)
                {
                    if (surface.tag == "Asociation")
                    {
                        // This colour marks a placed item's label; the same value is used for the
                        // other question types below.
                        mTrans.GetComponent<UILabel>().color = new Color32(64, 124, 142, 255);
                        _quizAsociationGUI.showLabelLayerName(surface, true, KeyDragItem);
                    }
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.MOON_PHASES)
                {
                    if (surface.tag == "Asociation")
                    {
                        mTrans.GetComponent<UILabel>().color = new Color32(64, 124, 142, 255);
                        // The target's first child label shows the container's ExtraMessage
                        // followed by this item's own label text.
                        string _infoLabel = surface.GetComponent<AsociationContainer>().ExtraMessage + base.GetComponent<UILabel>().text;
                        _quizAsociationGUI.showLabel(surface.transform.GetChild(0).GetComponent<UILabel>(), _infoLabel, true);
                    }
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.PLANETS_NAME)
                {
                    if (surface.tag == "Asociation")
                    {
                        mTrans.GetComponent<UILabel>().color = new Color32(64, 124, 142, 255);
                        _quizAsociationGUI.showLabelPlanetName(surface, true, KeyDragItem);
                    }
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION)
                {
                    if (surface.tag == "Asociation")
                    {
                        // The planet sprite is dimmed to half alpha when placed; a release on "UI
                        // Root" sets it back to 1.
                        mParent.FindChildByName("PlanetItem").GetComponent<UISprite>().alpha = 0.5f;
                        transform.parent.FindChild("labelPlanet").GetComponent<UILabel>().color = new Color32(64, 124, 142, 255);
                        // The key has already been added to the new surface above. Removing it
                        // from the previous surface leaves it listed only in the new one, and
                        // dropping again on the same surface keeps it.
                        if (_currentSurface != null)
                        {
                            if (_currentSurface != surface)
                            {
                                AsociationContainerList asociationContainerList = _currentSurface.GetComponent<AsociationContainerList>();
                                if (asociationContainerList != null)
                                {
                                    asociationContainerList.RemoveOption(KeyDragItem);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A composition item released on a surface not tagged "Asociation" gets
                        // its anchor back.
                        transform.GetComponent<UIAnchor>().enabled = true;
                    }
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.PLANETS_ORDER)
                {
                    // Passes the target's sprite, the target's first child label and the text of
                    // this item's first child label to setPlanet.
                    _quizAsociationGUI.setPlanet(surface.GetComponent<UISprite>(), surface.transform.GetChild(0).GetComponent<UILabel>(), transform.GetChild(0).GetComponent<UILabel>().text, false);
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.CELEST_BODY)
                {
                    // Except on the selector itself, the target sprite takes the item key as its
                    // sprite name, and the parent's first child label shows the localized text for
                    // key + "name" from "Ex_Asociation".
                    if (surface.name != "CelestBodySelector")
                    {
                        surface.transform.GetComponent<UISprite>().spriteName = KeyDragItem;
                        surface.transform.parent.GetChild(0).GetComponent<UILabel>().text = Language.Get(KeyDragItem + "name", "Ex_Asociation");
                    }
                }
            }
            else
            {
                // For composition, a release on "UI Root" undims the sprite, turns the anchor back
                // on and removes the key from the last surface's list.
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION)
                {
                    mParent.FindChildByName("PlanetItem").GetComponent<UISprite>().alpha = 1;
                }
                if (AsociationQuizActivity.instance._asociationQuestionType == AsociationQuizActivity.AsociationTypeQuestion.PLANETS_COMPOSITION)
                {
                    transform.GetComponent<UIAnchor>().enabled = true;
                    if (_currentSurface != null)
                    {
                        AsociationContainerList asociationContainerList = _currentSurface.GetComponent<AsociationContainerList>();
                        if (asociationContainerList)
                        {
                            asociationContainerList.RemoveOption(KeyDragItem);
                        }
                    }
                }
            }
            // Stored only for a non-null surface, "UI Root" included, so a release with no surface
            // keeps the previous one.
            _currentSurface = surface;
        }
    }

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        // The anchor stays off for the whole drag; OnDragDropRelease turns it back on in the cases
        // handled there.
        transform.GetComponent<UIAnchor>().enabled = false;
    }
}
