/*
 * The licence web service is not rebuilt. The code ships no key for it, so the key is empty: no
 * licence key is made here and no licence check is passed.
 */
public static class WebServices
{
	public static readonly string _encrypt_Key = string.Empty;
}
