/*
 * Pairs a NavigationStep with a Hashtable of loosely typed accompanying data.
 */
using System.Collections;

public class NavigationStatus
{
	public NavigationStep navigationStep;
	public Hashtable data;
}
