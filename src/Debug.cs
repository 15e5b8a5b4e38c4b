/*
 * Forwards a subset of UnityEngine.Debug logging and line or ray drawing, but only when
 * UnityEngine.Debug.isDebugBuild is true, so release builds neither log nor draw. Because this
 * class sits in the global namespace, unqualified Debug calls in the other files resolve here
 * rather than to UnityEngine.Debug.
 */
using UnityEngine;
public static class Debug{
	public static void Log(object _message){
		if(IsEnable()) UnityEngine.Debug.Log(_message);
	}
	public static void Break(){
		if(IsEnable()) UnityEngine.Debug.Break();
	}
	public static void DrawLine(Vector3 _start, Vector3 _end){
		if(IsEnable()) UnityEngine.Debug.DrawLine(_start,_end);
	}
	public static void DrawLine(Vector3 _start, Vector3 _end, Color _color){
		if(IsEnable()) UnityEngine.Debug.DrawLine(_start,_end,_color);
	}
	public static void DrawLine(Vector3 _start, Vector3 _end, Color _color , float _duration){
		if(IsEnable()) UnityEngine.Debug.DrawLine(_start,_end,_color,_duration);
	}
	public static void DrawLine(Vector3 _start, Vector3 _end, Color _color , float _duration, bool _depthTest){
		if(IsEnable()) UnityEngine.Debug.DrawLine(_start,_end,_color,_duration,_depthTest);
	}
	public static void LogWarning(object _message){
		if(IsEnable()) UnityEngine.Debug.LogWarning(_message);
	}
	/// <summary>
	/// Object here is UnityEngine.Object through the using directive, so the context is a scene or
	/// asset object and not System.Object.
	/// </summary>
	public static void LogWarning(object _message, Object _context){
		if(IsEnable()) UnityEngine.Debug.LogWarning(_message,_context);
	}
	public static void DrawRay(Vector3 _start, Vector3 _dir){
		if(IsEnable()) UnityEngine.Debug.DrawRay(_start,_dir);
	}
	public static void DrawRay(Vector3 _start, Vector3 _dir, Color _color){
		if(IsEnable()) UnityEngine.Debug.DrawRay(_start,_dir,_color);
	}
	public static void DrawRay(Vector3 _start, Vector3 _dir, Color _color, float _duration){
		if(IsEnable()) UnityEngine.Debug.DrawRay(_start,_dir,_color,_duration);
	}
	public static void DrawRay(Vector3 _start, Vector3 _dir, Color _color, float _duration, bool _depthTest){
		if(IsEnable()) UnityEngine.Debug.DrawRay(_start,_dir,_color,_duration,_depthTest);
	}
	public static void LogError(object _message){
		if(IsEnable()) UnityEngine.Debug.LogError(_message);
	}
	public static void LogError(object _message, Object _context){
		if(IsEnable()) UnityEngine.Debug.LogError(_message,_context);
	}
	/// <summary>
	/// Exposes the same flag that gates every forwarder, so callers can skip building costly
	/// messages in release builds.
	/// </summary>
	public static bool isDebugBuild{
		get{return UnityEngine.Debug.isDebugBuild;}
	}
	/// <summary>
	/// This is the single gate each method checks; changing the rule here changes every forwarder
	/// but not the isDebugBuild property.
	/// </summary>
	private static bool IsEnable(){
		return UnityEngine.Debug.isDebugBuild;
	}
}
