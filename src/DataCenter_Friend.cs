/*
 * Declares DataCenter_Friend, a class with no fields or methods.
 */
using JsonFx.Json;


public class DataCenter_Friend
{
}
