/*
 * Clears the animator bool that started a transition once its target state is entered, so the same
 * show, hide or camera-move request can be raised again later. It runs on state entry for any
 * animator it is attached to. It picks the parameter from the animator's GameObject name and the
 * entered state's name, and both must match exactly or the bool stays set.
 */
using UnityEngine;

public class ParametersReset : StateMachineBehaviour
{
    public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        // animator.name is the name of the GameObject that carries the Animator, so renaming one
        // of these objects stops its reset without any error.
        switch(animator.name)
        {
            case "Main_Parent":
                if(stateInfo.IsName( "ScaleToShow" ))
                {
                    animator.SetBool( "MainScene_Show", false );
                }
                if(stateInfo.IsName( "ScaleToHide" ))
                {
                    animator.SetBool( "MainScene_Hide", false );
                }
                break;
            case "Set_Parent":
                if(stateInfo.IsName( "ScaleToShow" ))
                {
                    animator.SetBool( "SetScene_Show", false );
                }
                if(stateInfo.IsName( "ScaleToHide" ))
                {
                    animator.SetBool( "SetScene_Hide", false );
                }
                break;
            case "Help_Parent":
                if(stateInfo.IsName( "ScaleToShow" ))
                {
                    animator.SetBool( "HelpScene_Show", false );
                }
                if(stateInfo.IsName( "ScaleToHide" ))
                {
                    animator.SetBool( "HelpScene_Hide", false );
                }
                break;
            case "LevelChoose_Parent":
                if(stateInfo.IsName( "ScaleToShow" ))
                {
                    animator.SetBool( "LevelChooseScene_Show", false );
                }
                if(stateInfo.IsName( "ScaleToHide" ))
                {
                    animator.SetBool( "LevelChooseScene_Hide", false );
                }
                break;
            // The camera uses its own state and parameter names, spelled CamMoveForard and
            // Cam_moveForard, and they must match the controller exactly.
            case "Camera_viewUI":
                if(stateInfo.IsName( "CamMoveForard" ))
                {
                    animator.SetBool( "Cam_moveForard", false );
                }
                if(stateInfo.IsName( "CamMoveBack" ))
                {
                    animator.SetBool( "Cam_moveBack", false );
                }
                break;
            case "Quit_Parent":
                if(stateInfo.IsName( "ScaleToShow" ))
                {
                    animator.SetBool( "QuitScene_Show", false );
                }
                if(stateInfo.IsName( "ScaleToHide" ))
                {
                    animator.SetBool( "QuitScene_Hide", false );
                }
                break;
            // Any other animator passes through this behaviour with no effect.
            default:
                break;
        }
    }
}
