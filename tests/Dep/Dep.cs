/*
 * Doubles a text by joining it to itself: "ab" gives "abab".
 */
namespace Dep
{
public static class Twice
{
public static string Of(string a_text) { return(a_text + a_text); }
}
}
