/// <summary>
/// Callback receiving one float argument t and returning nothing.
/// </summary>
public delegate void UpdateTimerDel(float t);
