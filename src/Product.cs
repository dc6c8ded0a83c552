/*
 * Serializable shop item: a string id, a coin amount and a ProductType1 category.
 */
using UnityEngine;

[System.Serializable]
//商城商品
public class Product
{
    public string id;
    public int coin;
    public ProductType1 type;
}
