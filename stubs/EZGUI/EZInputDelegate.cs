// Stand-in for EZGUI's EZInputDelegate: the callback a control calls with each input event it receives.
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
