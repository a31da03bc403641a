/// <summary>
/// The three ways a transaction ends: completed, cancelled or failed.
/// </summary>
public enum TransactionResult { Completed, Cancelled, Failed }
