/*
 * Message log accepting error and success entries, cleared in one call.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IMessageLog
{
	void AddError(string message);

	void AddSuccess(string message);

	void ClearMessages();
}
