/*
 * Shared static slots holding two OrderInfoClass lists and one current order, with no logic of
 * their own.
 */
using System.Collections.Generic;

public static class OrderManager
{
    public static List<OrderInfoClass> storeOrderInfoList = new List<OrderInfoClass>();

    public static List<OrderInfoClass> payCardOrderInfoList = new List<OrderInfoClass>();

    public static OrderInfoClass nowShowOrderInfo = null;
}
