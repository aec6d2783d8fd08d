/*
 * A page of items with a record total, Items empty by default.
 */
namespace SeldeLia.DevKit.Contracts.Dtos;

public class SearchOutputDto<T>
{
    public long TotalRecords { get; set; }

    public IEnumerable<T> Items { get; set; } = [];
}
