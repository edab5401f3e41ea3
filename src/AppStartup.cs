/*
 * Shows the startup view immediately and warms all shaders. It then sends the very first launch to
 * the intro pages and every later launch to the viewer, using a launch counter kept in
 * PlayerPrefs.
 */
using UnityEngine;

public class AppStartup : MonoBehaviour
{
	void Start ()
    {
        IUXView startupView = UXViewUtil.Load("Startup");
        UXViewTransition.To(startupView, UXTransitionIntent.Immediate).Play(1f);

        // warm up all the shaders to make sure the transition isn't slowed / stuttered
        Shader.WarmupAllShaders();

        float wait_time = 0;

        int counter = PlayerPrefs.GetInt("AppStartCounter", 0);
        PlayerPrefs.SetInt("AppStartCounter", counter + 1);
        // The counter is read before it is incremented, so only a stored 0 or a missing key counts
        // as the first launch.
        bool first_launch = counter == 0;

        Invoke(first_launch ? "TransitionIntro" : "TransitionViewer", wait_time);
    }

    void TransitionIntro()
    {
        IUXView introView = UXViewUtil.Load("Intro Page 1");
        UXViewTransition.To(introView, UXTransitionIntent.Forward).Play(1f);
    }

    void TransitionViewer()
    {
        NavigationController.Navigate("Viewer");
    }
}
