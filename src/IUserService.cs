/*
 * Declares a service with one method returning an integer user id.
 */
using UnityEngine;
public interface IUserService  {

	int GetUserId ();
}
