/*
 * Pairs a text with a tag, both starting as empty strings.
 */
using UnityEngine;

public class OneLabel
{
	public string Text = string.Empty;
	public string Tag = string.Empty;
}
