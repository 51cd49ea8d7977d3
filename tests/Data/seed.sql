-- The tests' own rows, next to the shipped seed (src/Database): tests/Fixture.cs runs this file once through the
-- connection the tests share (the SQL Server stand-in hands it to PostgreSQL).

-- PMain's actions (PMainActionTests): documents of 40 days ago (outside the list's default dates), ids 701..707: a
-- confirmed sale with e-receipt, card slips and EMD rows, part on credit; an unconfirmed cash sale; a count; a confirmed return with cash;
-- a closed sale to void; two to delete (706 with its e-receipt sent). The count keeps a line with no product, as the save leaves one.
insert into d01posmovehead (full_id, movedate, from_wh_id, memo, cash_paid, card_paid, user_id, is_confirmed, tat_emp_id,
  action_type, cart_id, bill_number, ebarimt_id, ebarimt_number, ebarimt_msg, ebarimt_answer) values
  (701, current_date - 40 + time '10:00', 1, 'Эмийн сан', 8000, 4500, 1, true, 1, 'sale', 21, 'B-0701', 'EB-701', '000701', 'sent', 'ok'),
  (702, current_date - 40 + time '11:00', 1, 'Энгийн', 2000, 0, 1, false, 1, 'sale', 0, 'B-0702', null, null, null, null),
  (703, current_date - 40 + time '12:00', 1, 'Тооллого', 0, 0, 1, false, 1, 'count', 0, null, null, null, null, null),
  (704, current_date - 40 + time '13:00', 1, 'Буцаалт', 2500, 0, 1, true, 2, 'sale_return', 21, 'B-0704', null, null, null, null),
  (705, current_date - 40 + time '14:00', 2, 'Хаагдсан', 0, 3000, 1, false, 2, 'sale', 0, 'B-0705', null, null, null, null),
  (706, current_date - 40 + time '15:00', 1, 'Илгээсэн', 1500, 0, 1, false, 1, 'sale', 0, 'B-0706', 'EB-706', '000706', 'sent', 'ok'),
  (707, current_date - 40 + time '16:00', 2, 'Устгах', 0, 0, 1, false, 2, 'sale', 0, 'B-0707', null, null, null, null);
update d01posmovehead set is_locked = 'closed' where full_id = 705;
update d01posmovehead set card_paid = 2500, credit_amount = 2000 where full_id = 701;
insert into d02posmoveline (full_id, product_id, product_name, quantity, price, discount) values
  (701, 106, 'Парацетамол', 3, 2500, 0), (701, 107, 'Витамин C', 1, 5000, 0), (702, 102, 'Талх', 2, 2500, 0),
  (703, 106, 'Парацетамол', 40, 2500, 0), (704, 107, 'Витамин C', 1, 2500, 0), (705, 101, 'Сүү 1л', 1, 3000, 0),
  (706, 104, 'Ус', 1, 1500, 0), (707, 104, 'Ус', 2, 1500, 0), (703, null, null, 0, 0, 0);
insert into m_move_pump_epos (epos_id, full_id, add_amount, urlshlah_dugaar) values (9701, '701', 3000, 'T-111'), (9702, '701', 1500, 'T-112');
insert into tulluh_ (full_id, tblt_id, tblt_name, quantity, amount, insurance_amount) values
  ('701', 5001, 'Парацетамол 500мг', 3, 7500, 3750);

-- The list's paid rule (PMainListTests): a confirmed sale of today with tax (cashamount), paid by bank.
insert into d01posmovehead (full_id, movedate, from_wh_id, memo, cashamount, bank_amount, user_id, is_confirmed, tat_emp_id, bill_number) values
  (708, current_date + time '10:45', 1, 'Банкаар', 1000, 9000, 1, true, 1, 'B-0708');
insert into d02posmoveline (full_id, product_id, product_name, quantity, price) values (708, 103, 'Гурил 5кг', 1, 10000);

-- Today's paid documents that ManageTests save and confirm (no document may be saved with a date before the latest one's).
insert into d01posmovehead (full_id, movedate, from_wh_id, memo, cash_paid, user_id, tat_emp_id) values
  (709, current_date + time '14:00', 1, 'Зээлийн', 5000, 1, 1), (710, current_date + time '14:30', 1, 'Батлах', 5000, 1, 1);
insert into d02posmoveline (full_id, product_id, product_name, quantity, price) values
  (709, 101, 'Сүү 1л', 1, 3500), (709, 104, 'Ус', 1, 1500), (710, 101, 'Сүү 1л', 1, 3500), (710, 104, 'Ус', 1, 1500);

-- The line editor and its choosers (LineTests): document 100 with two lines, its receipt lines and journal items,
-- a bundle of store 1 and its EMD receipt.
insert into d01posmovehead (full_id, movedate, from_wh_id, memo, user_id, tat_emp_id) values (100, '2020-01-15 10:00', 1, 'Мөрийн жишээ', 1, 1);
insert into d02posmoveline (full_id, product_id, product_name, quantity, price, discount) values (100, 101, 'Сүү 1л', 2, 3500, 0), (100, 102, 'Талх', 1, 2500, 0);
insert into fnd_line (full_id, nomlolt_id, tuhai, quantity, price, amount, discount) values
  (100, '101', 'Сүү 1л', 3, 3400, 10200, 100), (100, '102', 'Талх', 2, 2400, 4800, 0);
insert into journal_item (full_id, print_id, aa, journal_item) values (100, 1, 7000, 'Сүү 1л x2'), (100, 2, 2000, 'Талх x1');
insert into bagts (code, name, warehouse_id, start_date, end_date) values ('B1', 'Өглөөний багц', 1, '2020-01-01', current_date + 365);
insert into bagts_item (bagts_id, product_id, product_name, product_code, qty, unit_qty, amount, vat_amount) values
  (1, 101, 'Сүү 1л', 'P101', 2, 1, 7000, 636.36), (1, 105, 'Будаа', 'P105', 1, 12, 3500, 318.18), (1, 104, 'Ус', 'P104', 0, 1, 0, 0);
insert into emd_receipt values (100, '{"result":{"receiptDetails":[{"id":501,"tbltId":1,"tbltSize":2,"tbltDesc":"Эм","tbltName":"A01","isDiscount":true},{"id":502,"tbltId":99,"tbltSize":1}]}}');
