/// <summary>
/// Three states: NotDetermined is zero, Denied is one, Authorized is two.
/// </summary>
public enum OSNotificationPermission {
	NotDetermined,
	Denied,
	Authorized
}
