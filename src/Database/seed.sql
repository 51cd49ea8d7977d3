-- Seed: stores (1 is the active warehouse), employees (1 is the default user), settings, and six documents
-- of today and yesterday in two stores, in different states (unpaid, paid, confirmed, closed, count);
-- on a fresh database the headers get full_id 1..6 in this order.
insert into store_info values (1, 'Төв агуулах', true, true, 1), (2, 'Салбар 2', true, false, 2), (3, 'Хуучин салбар', false, false, 3);
insert into db_emp_id_vs_emp_name values (1, 'Бат', true, 1, 1), (2, 'Дорж', true, 1, 2), (3, 'Сараа', false, 2, 1);
insert into main_settings values ('enable_bill_no', -1, 'True');
insert into details.move_permission values ('Pos_Move', 2, true);
insert into com.move_filter_device values (1, 'POS-01', 'Касс 1'), (2, 'POS-02', 'Касс 2');
insert into pos_move_columns values (1, 'Багц'), (2, 'Дуусах хугацаа');

insert into d01posmovehead (movedate, from_wh_id, memo, cash_paid, card_paid, user_id, is_confirmed, tat_emp_id,
  action_type, cart_id, bill_number, is_locked, ebarimt_id, ebarimt_number, ebarimt_answer) values
  (current_date + time '09:15', 1, 'Төлөгдөөгүй', 0, 0, 1, false, 1, 'sale', 11, 'B-0001', null, null, null, null),
  (current_date + time '10:30', 1, 'Баталгаажсан', 20000, 10000, 1, true, 2, 'sale', 12, 'B-0002', null, 'EB-2', '000002', 'ok'),
  (current_date - 1 + time '16:00', 1, 'Өчигдрийн', 5000, 0, 1, false, 1, 'sale', 11, 'B-0003', null, null, null, null),
  (current_date + time '11:00', 1, 'Тооллого', 0, 0, 1, false, 1, 'count', 0, null, null, null, null, null),
  (current_date + time '12:00', 2, 'Салбарын', 0, 7000, 1, true, 2, 'sale', 13, 'B-0005', null, 'EB-5', '000005', 'ok'),
  (current_date + time '13:00', 1, 'Хаагдсан', 3000, 0, 1, false, 1, 'sale', 12, 'B-0006', 'closed', null, null, null);

insert into d02posmoveline (full_id, product_id, product_name, quantity, price, discount, bx5299038961, bx5299038962) values
  (1, 101, 'Сүү 1л', 2, 3500, 0, 'L-101', '2026-12-01'), (1, 102, 'Талх', 1, 2500, 500, null, null),
  (2, 103, 'Гурил 5кг', 2, 15000, 0, 'L-103', '2027-03-01'),
  (3, 101, 'Сүү 1л', 1, 3500, 0, 'L-101', '2026-12-01'), (3, 104, 'Ус', 1, 1500, 0, null, null),
  (4, 101, 'Сүү 1л', 10, 3500, 0, null, null),
  (5, 105, 'Будаа', 2, 3500, 0, null, null),
  (6, 102, 'Талх', 1, 3000, 0, null, null);
