/*
 * Lists the two directions a caller can ask a query's records to be sorted in.
 */
namespace SeldeLia.DevKit.Core.Helpers;

public enum SortOrder
{
    Ascending = 0,
    Descending = 1
}
