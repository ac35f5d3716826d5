/*
 * Kinds of smart bookmark that the trace parsers attach to blocks.
 */
namespace ptrace
{
    public enum SmartBookmarkType
    {
        GenericInfo, 
		Event, 
		MethodCall, 
		SuccessfullMethodReturn, 
		FailedMethodReturn, 
		GenericFailure, 
		TransactionRequest,
		TransactionResult,
		UserDefined,
		ButtonClicked,
		BeginRequest,
		EndRequestSuccessfully,
		EndRequestWithFailure
    }
}
