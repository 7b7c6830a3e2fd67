/*
 * Fails when a dictionary holds a null value or a collection holds a null element, and reports
 * only the first one found. A null value for the whole member passes.
 */
using System.Collections;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that the collection or dictionary contains no null values in its elements.
/// </summary>
internal class NoNullValuesAttribute : ValidationAttribute
{
   /// <summary>
   /// Validates whether a collection or a dictionary contains null values.
   /// </summary>
   /// <param name="value">The collection or dictionary to validate.</param>
   /// <param name="validationContext">The <see cref="ValidationContext" /> associated with the value being validated.</param>
   /// <returns>
   /// <see cref="ValidationResult.Success" /> if all items in the collection or values in the dictionary are non-null; otherwise, a <see cref="ValidationResult" /> containing an error message.
   /// </returns>
   protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
   {
       if (value == null)
       {
           return ValidationResult.Success;
       }

       // The dictionary check must come first. A dictionary is also enumerable, but its
       // DictionaryEntry items are structs and never null, so the loop below would miss nulls in
       // its values.
       if (value is IDictionary dictionary)
       {
           foreach (DictionaryEntry item in dictionary)
           {
               if (item.Value == null)
               {
                   // The member name points at the entry, for example "Properties.title" for key
                   // title under member Properties.
                   return new ValidationResult($"The '{validationContext.DisplayName}' field contains a property '{item.Key}' with a null value, which is not allowed.", [$"{validationContext.MemberName}.{item.Key}"]);
               }
           }
       }
       else if (value is IEnumerable enumerable)
       {
           // A string enumerates as chars and never contains null, so string values always pass.
           foreach (var item in enumerable)
           {
               if (item == null)
               {
                   return new ValidationResult($"The '{validationContext.DisplayName}' array contains at least one null value, which is not allowed.", validationContext.MemberNames());
               }
           }
       }

       return ValidationResult.Success;
   }
}
